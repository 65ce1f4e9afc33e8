/*
 * Builds a character from separately loaded parts. On Start, each instance runs a coroutine that
 * fills the static sortedElements table from the database bundle, but only one download runs at a
 * time and only while the table is empty. A configuration of slot elements is then chosen, either
 * the first element of each slot or one given by the caller. LoadElements starts one bundle load
 * per element and counts it in loadingElements, and Update sets the sibling CharacterLoader's
 * readyForGenerate flag when that count is zero during a load. After LoadBase has cached the base
 * prefab, Generate clones it and attaches each element's mesh to the clone's bones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterGenerator : MonoBehaviour
{
	public string currentCharacter = "character";
	/// <summary>
	/// Maps slot name to chosen element. Generate(root) builds one child mesh per entry.
	/// </summary>
	public Dictionary<string, CharacterElement> currentConfiguration = new Dictionary<string, CharacterElement>();
	public List<CharacterElement> testElements = new List<CharacterElement>();
	public List<GameObject> characters = new List<GameObject>();

	/// <summary>
	/// Keyed by character, then slot category. Each list holds no two elements with the same
	/// bundleName.
	/// </summary>
	public static Dictionary<string, Dictionary<string, List<CharacterElement>>> sortedElements =
		new Dictionary<string, Dictionary<string, List<CharacterElement>>>();

	/// <summary>
	/// Base prefabs keyed by character name, filled by DownloadCurrentCharacterBase.
	/// </summary>
	public static Dictionary<string, GameObject> characterBaseObjects = new Dictionary<string, GameObject>();
	public bool isEnemy = false;
	/// <summary>
	/// Incremented once per bundle load started in LoadElements. Update reads zero as "all loaded".
	/// </summary>
	public int loadingElements = 0;
	/// <summary>
	/// Set when LoadElements begins and cleared by Generate(root), so Update signals readiness only
	/// between those points.
	/// </summary>
	private bool isCharacterLoading = false;
	private static List<string> availableCharacters = new List<string>();
	private static bool isCBLoading = false;
	/// <summary>
	/// LoadElements waits while this is set, so elements are not looked up before the table is
	/// built.
	/// </summary>
	public static bool isDatabaseDownloading = false;
	/// <summary>
	/// Effect element matched to the configured sword, or null. It is set in LoadElements and
	/// consumed in Generate(root).
	/// </summary>
	private CharacterElement sword_fx;

	// Use this for initialization
	private void Start() {
		StartCoroutine(DownloadDatabaseAsync());
	}

	// Update is called once per frame
	private void Update() {
		// A zero count alone is also true before any load starts, so the flag limits the signal to
		// an active load.
		if (isCharacterLoading && loadingElements == 0) {
			GetComponent<CharacterLoader>().readyForGenerate = true;
		}
	}

	/// <summary>
	/// Run this before Generate(), which returns null if no base prefab is cached for
	/// currentCharacter.
	/// </summary>
	public IEnumerator LoadBase() {
		yield return StartCoroutine(DownloadCurrentCharacterBase());
	}

	public void CreateWithRandomConfig() {
		PrepareRandomConfig();
	}

	public void CreateWithRandomConfig(string character) {
		PrepareRandomConfig(character);
	}

	public void CreateWithConfig(Dictionary<string, CharacterElement> config) {
		SetConfig(config, "character");
	}

	/// <summary>
	/// If the database is not loaded yet, the list is empty: Range(0, 0) returns 0 and indexing the
	/// list throws.
	/// </summary>
	public void PrepareRandomConfig() {
		PrepareRandomConfig(availableCharacters[UnityEngine.Random.Range(0, availableCharacters.Count)]);
	}

	/// <summary>
	/// Head, helmet, body, boot and glove must exist or the lookup throws. Sword and shield are
	/// added only when present.
	/// </summary>
	public void PrepareRandomConfig(string character) {
		// Clearing first is needed because Add throws on a key that is already present.
		currentConfiguration.Clear();
		currentCharacter = character.ToLower();
		currentConfiguration.Add("head", sortedElements[currentCharacter]["head"][0]);
		currentConfiguration.Add("helmet", sortedElements[currentCharacter]["helmet"][0]);
		currentConfiguration.Add("body", sortedElements[currentCharacter]["body"][0]);
		currentConfiguration.Add("boot", sortedElements[currentCharacter]["boot"][0]);
		currentConfiguration.Add("glove", sortedElements[currentCharacter]["glove"][0]);
		if (sortedElements[currentCharacter].ContainsKey("sword")) {
			currentConfiguration.Add("sword", sortedElements[currentCharacter]["sword"][0]);
		}

		if (sortedElements[currentCharacter].ContainsKey("shield")) {
			currentConfiguration.Add("shield", sortedElements[currentCharacter]["shield"][0]);
		}

		StartCoroutine(LoadElements());
	}

	/// <summary>
	/// For a sword with bundleName "a-sword_1.unity3d", the effect searched for is
	/// "a-sword_1_fx.unity3d". The name is split on '.', so it must contain a dot.
	/// </summary>
	private IEnumerator LoadElements() {
		while (CharacterGenerator.isDatabaseDownloading) {
			yield return 0;
		}

		isCharacterLoading = true;
		GetComponent<CharacterLoader>().readyForGenerate = false;
		// Reset so Generate(root) never uses an effect left over from an earlier configuration.
		sword_fx = null;
		foreach (CharacterElement element in currentConfiguration.Values) {
			if (element.name.ToLower().Contains("sword")) {
				// Always looks under "character", and throws if the table has no "sword_fx"
				// category.
				sword_fx =
					CharacterGenerator.sortedElements["character"]["sword_fx"].FirstOrDefault(
						b => b.bundleName == element.bundleName.Split('.')[0] + "_fx." + element.bundleName.Split('.')[1]);
				if (sword_fx != null) {
					// Counted like any element, so Update also waits for the effect bundle.
					loadingElements++;
					StartCoroutine(sword_fx.LoadBundle(this, false));
				}
			}

			loadingElements++;
			StartCoroutine(element.LoadBundle(this, false));
		}

		yield return 0;
	}

	public void SetConfig(Dictionary<string, CharacterElement> config, string characterName = "character") {
		// The database stores every element under "character", so later lookups use that key.
		currentCharacter = "character";
		// The caller's dictionary is kept, not copied, so later changes to it reach
		// Generate(root).
		currentConfiguration = config;
		testElements.Clear();
		testElements.AddRange(config.Values);
		StartCoroutine(LoadElements());
	}

	/// <summary>
	/// Category parsing: "x-head_2.unity3d" splits on '-' into "head_2.unity3d", then on '_' into
	/// "head". For "x-head.unity3d" the Replace call yields "head".
	/// </summary>
	private IEnumerator DownloadDatabaseAsync() {
		if (sortedElements.Count == 0 && !isDatabaseDownloading) {
			isDatabaseDownloading = true;
			using (var www = new WWW(AssetbundleBaseURL + "characterelementdatabase.assetbundle")) {
				yield return www;
				if (www.error != null) {
					// The exception ends the coroutine with isDatabaseDownloading still set, so
					// any LoadElements keeps waiting.
					throw new Exception("WWW download had an error:" + www.error);
				}

				AssetBundle bundle = www.assetBundle;
				AssetBundleRequest request = bundle.LoadAssetAsync("Assets/CharacterElementDatabase.asset");
				while (!request.isDone) {
					yield return 0;
				}

				var elementHolder = (CharacterElementHolder) request.asset;
				for (var i = 0; i < elementHolder.content.Count; i++) {
					var element = elementHolder.content[i];
					string[] strings = element.bundleName.Split('-');
					string character = strings[0];
					var slotCategoryData = strings[1].Split('_');
					string category = slotCategoryData[0].Replace(".unity3d", string.Empty);
					// Overrides the parsed prefix, so all elements land under one character key.
					character = "character";
					// Only bundleName and name are carried into the table's copy.
					var elemNew = new CharacterElement();
					elemNew.bundleName = element.bundleName;
					elemNew.name = element.name;
					if (!availableCharacters.Contains(character)) {
						availableCharacters.Add(character);
					}

					if (!sortedElements.ContainsKey(character)) {
						sortedElements.Add(character, new Dictionary<string, List<CharacterElement>>());
					}

					// Effect bundles are moved to their own category, so sword slot [0] stays a
					// plain sword and LoadElements can find the matching effect.
					if (category == "sword" && element.bundleName.Contains("fx")) {
						category = "sword_fx";
					}
					if (!sortedElements[character].ContainsKey(category)) {
						sortedElements[character].Add(category, new List<CharacterElement>());
					}

					if (
						sortedElements[character][category].FirstOrDefault(b => b.bundleName == element.bundleName) ==
						null) {
						sortedElements[character][category].Add(elemNew);
					}
				}

				// Cleared only after a successful parse, which releases waiting LoadElements
				// calls.
				isDatabaseDownloading = false;
				// Passing false unloads the bundle but keeps the objects already loaded from it.
				bundle.Unload(false);
			}
		}
	}

	/// <summary>
	/// Returns null until LoadBase has cached a prefab for currentCharacter. The clone is named
	/// after the character.
	/// </summary>
	public GameObject Generate() {
		if (characterBaseObjects.ContainsKey(currentCharacter)) {
			var create = Instantiate(characterBaseObjects[currentCharacter]);
			create.name = currentCharacter;
			var bodyT = GetComponentInChildren<Transform>();
			var prepareGameobjectForCustomize = Generate(create);
			return prepareGameobjectForCustomize;
		}
		return null;
	}

	/// <summary>
	/// Base location of bundles, chosen per platform. On Android the files sit inside the package,
	/// hence the jar: scheme.
	/// </summary>
	public static string AssetbundleBaseURL {
		get {
			if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
			    Application.platform == RuntimePlatform.OSXWebPlayer) {
				return Application.dataPath + "/assetbundles/";
			}
			if (Application.platform == RuntimePlatform.Android) {
				return "jar:file://" + Application.dataPath + "!/assets/";
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return "file://" + Application.dataPath + "/Raw/";
			}
			if (Application.platform == RuntimePlatform.OSXPlayer) {
				return "file://" + Application.dataPath + "/Resources/Data/StreamingAssets/";
			}
			return "file://" + Application.dataPath + "/StreamingAssets/";
		}
	}

	private IEnumerator DownloadCurrentCharacterBase() {
		// Loads only while no base is cached at all, so after the first base is loaded, other
		// character names are never fetched.
		if (characterBaseObjects.Keys.Count == 0 && !isCBLoading) {
			isCBLoading = true;
			using (var www = new WWW(AssetbundleBaseURL + currentCharacter + "_characterbase.assetbundle")) {
				while (!www.isDone) {
					yield return 0;
				}
				if (www.error != null) {
					throw new Exception("WWW download had an error:" + www.error);
				}

				AssetBundle bundle = www.assetBundle;
				if (!characterBaseObjects.ContainsKey(currentCharacter)) {
					AssetBundleRequest request = bundle.LoadAssetAsync("characterbase", typeof (GameObject));
					while (!request.isDone) {
						yield return 0;
					}
					GameObject obj = request.asset as GameObject;
					characterBaseObjects.Add(currentCharacter, obj);
				}

				bundle.Unload(false);
			}
			// Not reached if the download throws, so later calls skip loading.
			isCBLoading = false;
		}
	}

	/// <summary>
	/// For each element, a new child gets a SkinnedMeshRenderer that shares the source mesh, takes
	/// bones found by name in the root hierarchy, and copies the source materials.
	/// </summary>
	public GameObject Generate(GameObject root) {
		// Stops Update from setting readyForGenerate again after this build.
		isCharacterLoading = false;
		Transform[] rootTransforms = root.GetComponentsInChildren<Transform>();
		List<Transform> boneHolder = new List<Transform>();
		foreach (var element in currentConfiguration.Values) {
			var sourceMesh = element.GetSkinnedMeshRenderer();
			// One element without a renderer discards the whole clone.
			if (sourceMesh == null) {
				DestroyImmediate(root);
				return null;
			}
			var newGO = new GameObject(element.name);
			newGO.transform.SetParent(root.transform);
			newGO.layer = LayerMask.NameToLayer("Marmoset");
			var newSkin = newGO.AddComponent<SkinnedMeshRenderer>();
			newSkin.sharedMesh = sourceMesh.sharedMesh;
			var bones = new List<Transform>();
			// Bone order follows GetBoneNames, and every transform with that name is added. A
			// missing or repeated name therefore shifts the later bone indices.
			foreach (var boneName in element.GetBoneNames()) {
				foreach (var transform in rootTransforms) {
					if (transform.name == boneName) {
						bones.Add(transform);
					}
				}
			}
			newSkin.bones = bones.ToArray();
			newSkin.materials = sourceMesh.materials;
			for (var i = 0; i < newSkin.materials.Length; i++) {
				// Materials using any other shader are kept unchanged and only logged.
				if (newSkin.materials[i].shader.name == "Marmoset/Mobile/Specular IBL Fast") {
					newSkin.materials[i].shader = Shader.Find("Marmoset/Mobile/Specular IBL Fast");
					var color = newSkin.materials[i].GetColor("_Color");
					newSkin.materials[i].SetColor("_Color", color);
					var spec = newSkin.materials[i].GetColor("_SpecColor");
					newSkin.materials[i].SetColor("_SpecColor", spec);
				} else {
					Debug.LogError("In material " + newSkin.materials[i].name + "shader is " + newSkin.materials[i].shader.name);
				}
			}

			newSkin.updateWhenOffscreen = true;
			var boneNames = element.GetBoneNames();
			for (var i = 0; i < boneNames.Length; i++) {
				for (var j = 0; j < rootTransforms.Length; j++) {
					if (rootTransforms[j].name != boneNames[i]) {
						continue;
					}

					boneHolder.Add(rootTransforms[j]);
					break;
				}
			}
			// Runs after the mesh and materials are referenced, so the new renderer keeps them.
			Destroy(sourceMesh.gameObject);
		}
		// The effect becomes a static MeshRenderer on the Hidden layer, held at the hand prop with
		// a 180° Z turn, and is handed to the effects controller.
		if (sword_fx != null) {
			var skinnedMeshRenderer = sword_fx.GetSkinnedMeshRenderer();
			skinnedMeshRenderer.gameObject.name = sword_fx.name;
			skinnedMeshRenderer.gameObject.layer = LayerMask.NameToLayer("Hidden");
			skinnedMeshRenderer.gameObject.AddComponent<MeshFilter>().mesh = skinnedMeshRenderer.sharedMesh;
			skinnedMeshRenderer.gameObject.AddComponent <MeshRenderer> ().materials = skinnedMeshRenderer.materials;
			// There is no break, so if several transforms have this name, the last one becomes the
			// parent.
			for (var i = 0; i < rootTransforms.Length; i++) {
				if (rootTransforms[i].name == "RightHandProp") {
					skinnedMeshRenderer.transform.parent = rootTransforms[i];
					skinnedMeshRenderer.transform.localPosition = Vector3.zero;
					skinnedMeshRenderer.transform.localEulerAngles = new Vector3(0, 0, 180);
				}
			}
			EffectsController.runtime.CreateSwordTrail(gameObject, skinnedMeshRenderer);
			// Removes only the skinned component and keeps the object with its new MeshFilter and
			// MeshRenderer.
			Destroy(skinnedMeshRenderer);
		}
		// The base's own renderer is removed so only the attached parts render.
		var sourceSkinnedComponent = root.GetComponent<SkinnedMeshRenderer>();
		if (sourceSkinnedComponent != null) {
			Destroy(sourceSkinnedComponent);
		}

		var sa = root.GetComponent<mset.SkyAnchor>();
		if (sa != null) {
			Destroy(sa);
		}
		// Copies every clip from the shared AnimWrapper Animation onto the clone, keeping each
		// state's name.
		if (root.GetComponent<Animation>() != null) {
			var anims = root.GetComponent<Animation>();
			var animation = AnimWrapper.instance.gameObject.GetComponent<Animation>();
			foreach (AnimationState state in animation) {
				anims.AddClip(state.clip, state.name);
			}
		}
		return root;
	}
}
