using UnityEngine;
using System.Linq;

/// <summary>
/// This is the interface of the gesture system, there are panels that hold the recorded gesture groups as variables you can
/// assign labels and buttons to them
/// </summary>
public class GestureInterface : MonoBehaviour
{

	public static GestureInterface runtime;

	/// <summary>
	/// Восле записи жеста
	/// </summary>
	public UILabel[] vectorTexts;

	/// <summary>
	/// Последний записанный жест
	/// </summary>
	public UILabel lastRecognized;

	/// <summary>
	/// Последний распознанный жест
	/// </summary>
	public UILabel lastRecognizedGest;

	/// <summary>
	/// Имя группы
	/// </summary>
	public UILabel groupName;

	/// <summary>
	/// Только для сравнения с тем что записано
	/// </summary>
	public UILabel costToMatch;
	
	/// <summary>
	/// Показывает что кнопка нажата
	/// </summary>
	public UILabel buttonActiveText;

	/// <summary>
	/// Список жестов доступных для выбора
	/// </summary>
	public UIGrid gesturesList;

	/// <summary>
	/// Список групп жестов
	/// </summary>
	public UIGrid groupList;

	/// <summary>
	/// На срытие кнопки
	/// </summary>
	public NGUI_Image_Button_New actionBtn;

	void Awake()
	{

		if (actionBtn != null)
		{
			
			actionBtn.releaseFunction = NullExcluded;
			actionBtn.pressFunction = SetExcluded;
			
		}

		if (groupName != null)
			EventDelegate.Add(groupName.transform.parent.GetComponent<UIInput>().onChange, GetComponent<InGameEDITGestureSystem>().RenameGroup);

	}

	public void Enable()
	{
		
		// Both Enable and OnEnable make this the shared instance, so the most recently enabled
		// interface wins.
		runtime = this;
		
	}

	public void OnEnable()
	{
		
		runtime = this;
		
	}

	bool shouldRetouch;
	bool isUpdatePassed;
	
	void Update()
	{
		
		if (shouldRetouch)
		{
			
			// Waits one full Update after release before zeroing the touch list, giving the
			// release frame a chance to finish.
			if (isUpdatePassed)
			{

				int[] excluded = new int[GestureSystemMultitouch.touches.Count + 0];

				shouldRetouch = false;

				GestureSystemMultitouch.touches = excluded.ToList();	

			}
			else
			{
				
				isUpdatePassed = true;
				
			}
		}
	}

	private void SetExcluded(NGUI_Image_Button_New button)
	{

		// Only updates the label when one of the current touches raycasts onto this button's
		// collider within 2000 units.
		for (int j = 0; j < Input.touchCount; j++)
		{

			Vector3 touchPosition = Input.touches[j].position;

			Ray ray = MenuControllerEditor.runtime.cam.GetComponent<Camera>().ScreenPointToRay(touchPosition);

			RaycastHit hit;

			if (Physics.Raycast(ray.origin, ray.direction, out hit, 2000))
			{

				if ((hit.collider == button.GetComponent<Collider>()))
				{

					buttonActiveText.text = "Button active!";

					break;

				}

			}

		}
		
		// The reset runs whether or not a touch hit the button.
		int[] excluded = new int[GestureSystemMultitouch.touches.Count + 0];
		
		GestureSystemMultitouch.touches = excluded.ToList();	
		
	}
	
	private void NullExcluded(NGUI_Image_Button_New button)
	{
		
		shouldRetouch = true;
		// Cleared so the one-frame wait starts again on every release.
		isUpdatePassed = false;
		
		buttonActiveText.text = "Button inactive";

	}
	
	public void DeleteGesture()
	{
		
		for (int i = 0; i < vectorTexts.Length; i++)
		{
			
			vectorTexts[i].text = string.Empty;
			
		}
		
	}

	/// <summary>
	/// Вызывается из кнопки на которую вешается фокус
	/// </summary>
	public void GestureOpen()
	{

		InGameEDITGestureSystem.runtime.RefreshGestureList();

	}

	public void GestureClose()
	{

	}

	public void SetChosenGesture(string gestureName)
	{

	}
}
