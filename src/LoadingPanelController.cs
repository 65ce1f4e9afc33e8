/*
 * Reference-counted loading overlay driven through a UIToggle and a UIPlayAnimation on the same
 * object. SetLoading(true) counts a request and, only when the toggle is off, picks the animation
 * object for the panel type, points UIPlayAnimation at it and turns the toggle on.
 * SetLoading(false) counts a release and, once the count reaches zero, may first hand off to
 * GlobalDataKeeper's before-hiding step, then turns the toggle off. PanelStopped reports the end
 * of a show or hide through loadingPanelShown or loadingPanelHided, chosen by isShowing. Init
 * registers this controller with GlobalDataKeeper.runtime when one exists.
 */
using UnityEngine;
using System;

public class LoadingPanelController : MonoBehaviour {
	public enum LoadingPanelType {
		Global,
		Shop,
		Inventory,
		MapLevels, 
		PvP
	}

	public UIToggle cb;
	/// <summary>
	/// Number of SetLoading(true) calls not yet matched by SetLoading(false); two shows then one
	/// hide leave 1, so the panel stays up.
	/// </summary>
	private int loadingElements;
	public GameObject loadingPanelAnimation;
	public GameObject loadingPanelAnimation_Black;
	public GameObject loadingPanelAnimation_Global;
	public GameObject loadingPanelAnimation_Shop;
	public GameObject loadingPanelAnimation_Inventory;
	public GameObject loadingPanelAnimation_ML;
	public GameObject loadingPanelAnimation_PvP;
	public Action loadingPanelShown;
	public Action loadingPanelHided;
	public bool isLoadingPanelShown;
	public bool isShowing;
	bool shouldRefresh = false;

	void Awake()
	{
		Init();
	}
	
	public void Init()
	{
		cb = GetComponent<UIToggle>();
		
		// Without a GlobalDataKeeper.runtime the controller is not registered anywhere.
		if (GlobalDataKeeper.runtime != null) {
			GlobalDataKeeper.runtime.loading = this;
			GlobalDataKeeper.runtime.InitLoading();
		}
	}
	
	public void PanelStopped() 
	{
		if(isShowing) {
			// If the callback is unassigned, isLoadingPanelShown is not updated either.
			if(loadingPanelShown != null){
				isLoadingPanelShown = true;
				loadingPanelShown();
			}
		} else {
			if(loadingPanelHided != null){
                // The small loading indicator is shown only for the non-Global types, so it is
                // hidden only when the current animation is not the global one.
                if(loadingPanelAnimation != loadingPanelAnimation_Global)
					UIController.runtime.HideSmallLoading();
				isLoadingPanelShown = false;
				loadingPanelHided();
			}

		}
	}

	void Update()
	{
		// While shown, every child moves 0.01 further along negative z each frame; a child set to
		// -1 is at -2 after 100 frames.
		if(shouldRefresh) {
			foreach(Transform t in loadingPanelAnimation.transform) {
				t.localPosition += new Vector3(0f, 0f, -0.01f);
			}
		}
	}
	
	public void SetLoading(bool isLoading, LoadingPanelType panelType = LoadingPanelType.Global, bool frompvp = false)
	{
		if(isLoading) {
			// The request is counted even when the method returns early below.
			loadingElements++;
			
			if(cb == null) {
				Debug.LogWarning("LoadingPanelController::cb is not inited");
				return;
			}

			if(GetComponent<UIPlayAnimation>().target == null)
				GetComponent<UIPlayAnimation>().target = loadingPanelAnimation.GetComponent<Animation>();
			
			// Only the first request while hidden chooses the animation; later requests only raise
			// the count and their panel type is ignored.
			if(cb.value == false) {
				// With no Shop animation assigned, no type is chosen and the current
				// loadingPanelAnimation is reused.
				if(loadingPanelAnimation_Shop != null) {
					switch(panelType) {
						case LoadingPanelType.Global:
							loadingPanelAnimation = loadingPanelAnimation_Global;
							GlobalDataKeeper.runtime.ShowLoadingCavas();
							break;
						case LoadingPanelType.Shop:
							loadingPanelAnimation = loadingPanelAnimation_Shop;
							UIController.runtime.ShowSmallLoading();
							break;
						case LoadingPanelType.Inventory:
							loadingPanelAnimation = loadingPanelAnimation_Inventory;
							UIController.runtime.ShowSmallLoading();
							break;
						case LoadingPanelType.MapLevels:
							loadingPanelAnimation = loadingPanelAnimation_ML;
							UIController.runtime.ShowSmallLoading();
							break;
						case LoadingPanelType.PvP:
							loadingPanelAnimation = loadingPanelAnimation_PvP;
							UIController.runtime.ShowSmallLoading();
							break;
					}
				}
			
				GetComponent<UIPlayAnimation>().target = loadingPanelAnimation.GetComponent<Animation>();
				UIToggle.current = null;
				cb.value = true;
				isShowing = true;
				isLoadingPanelShown = false;
				
				shouldRefresh = true;
				foreach(Transform t in loadingPanelAnimation.transform) {
					// Adding -1 minus z sets each child's z to exactly -1: z 0.3 gets -1.3 added.
					t.localPosition += new Vector3(0f, 0f, -1f - t.localPosition.z);
				}

				
			}
		} else if(isLoading == false) {
			loadingElements--;
			// Using <= 0 lets a surplus hide still close the panel.
			if(loadingElements <= 0) {
				
				if(cb == null) {
					Debug.LogWarning("LoadingPanelController::cb is not inited");
					return;
				}

				// When the keeper asks to re-show first, the panel is shown again with
				// BeforeHiding as the callback and this hide stops here.
				if(GlobalDataKeeper.runtime.CheckBeforeLoading()) {
					if(GlobalDataKeeper.runtime.shouldSetLoadingInBeforeHiding) {
						GlobalDataKeeper.runtime.SetLoading(true,GlobalDataKeeper.runtime.BeforeHiding,LoadingPanelController.LoadingPanelType.Global); 
						return;
					} else 
						GlobalDataKeeper.runtime.BeforeHiding();
				}
				cb.value = false;
				isShowing = false;
				isLoadingPanelShown = false;
				// Resetting to 0 keeps a surplus hide from cancelling the next show.
				loadingElements = 0;
				shouldRefresh = false;
			}
		}
	}
}
