/*
 * Option sets for a mesh and texture baker. They cover output targets, which source objects to
 * accept, renderer kinds, lightmap UV handling, atlas packing method, validation depth and log
 * verbosity. A delegate carries a progress message and a float.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core{
	public enum MB_OutputOptions
	{
		bakeIntoPrefab,
		bakeMeshsInPlace,
		bakeTextureAtlasesOnly,
		bakeIntoSceneObject
	}

	public enum MB_ObjsToCombineTypes
	{
		prefabOnly,
		sceneObjOnly,
		dontCare
	}

	public enum MB_RenderType
	{
		meshRenderer=0,
		skinnedMeshRenderer=1
	}

	public enum MB2_OutputOptions
	{
		/// <summary>
		/// Values differ from MB_OutputOptions: bakeIntoPrefab is 2 here but 0 there, so casting
		/// one enum to the other by number mismatches members.
		/// </summary>
		bakeIntoSceneObject =0,
		bakeMeshAssetsInPlace =1,
		bakeIntoPrefab=2
	}
	
	public enum MB2_LightmapOptions {
		preserve_current_lightmapping = 0,
		ignore_UV2 = 1,
		copy_UV2_unchanged = 2,
		generate_new_UV2_layout = 3
	}

	public enum MB2_PackingAlgorithmEnum
	{
		UnitysPackTextures,
		MeshBakerTexturePacker,
	}

	public enum MB2_ValidationLevel
	{
		none,
		quick,
		robust
	}

    public enum MB2_LogLevel {
        none,
        error,
        warn,
        info,
        debug,
        trace
    }

	public delegate void ProgressUpdateDelegate(string msg, float progress);
}
