/*
 * Scenery whose constructor only forwards the layout name and whose three hooks are empty.
 */
using UnityEngine;
using com.dornetro.unityLibraries;


namespace TopScene
{
public class MaterialScript : LS.SceneryBase, LS.ISceneryBase
{
	public MaterialScript(string layoutName) : base(layoutName)
	{
	}

	public void Initialize()
	{
	}

	public void OnChangeScenery()
	{
		
	}

	public void Loop()
	{
	}

}

}
