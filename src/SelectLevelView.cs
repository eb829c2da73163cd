/*
 * Forwards the level select screen's 3D button presses and releases to the SelectLevelController
 * singleton.
 */
using UnityEngine;

public partial class SelectLevelView : GenericMenuInterfaceView {
private GameObject cameraRef;
private SelectLevelController controllerRef;

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		cameraRef = GameObject.Find("Background");
		controllerRef = Singleton <SelectLevelController >.Instance;
        selectLevelController = gameObject.GetComponent<SelectLevelController>();
		
	}
	
	public override void PerformButtonDownActions3D(Object button)
	{
		// Input is passed on only while cachedComponent is enabled; otherwise the touch is
		// dropped.
		if(cachedComponent.enabled)
		{
			controllerRef.PerformButtonDownActions3D(button);
		}
	}
	
	public override void ReleaseTouch (Object button)
	{
		if(cachedComponent.enabled)
		{
			controllerRef.ReleaseTouch(button);
		}
	}
}
