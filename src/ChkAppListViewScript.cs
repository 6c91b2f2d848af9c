/*
 * Unity component that checks ChkPendingMode once at Start and, unless pending mode is on, draws a
 * horizontally centred "Contents" button each GUI pass that calls Binding.ChkAppListView.
 */
using UnityEngine;

[System.Serializable]
public class ChkAppListViewScript : MonoBehaviour {
  
  public object isPending;
  
  public void Start() {
    Debug.Log("Start");
    PlayerPrefs.SetString("isPendingMode", "value");
    if (ChkPendingMode.isPendingMode()) {
     Debug.Log("審査モードON");
     isPending = true;
    }
    else {
     Debug.Log("審査モードOFF");
     isPending = false;
    }
  }

  public void OnGUI() {	
    Debug.Log("OnGUI");
    // isPending holds a boxed bool, so true.Equals compares by value; null or false lets the
    // button draw.
    if (true.Equals(isPending)) return;
    PlayerPrefs.SetString("ChkAppListView", "value");			
    if (GUI.Button(new Rect((Screen.width / 4), (Screen.height / 5), (Screen.width / 2), (Screen.height / 4)), "Contents")) {
      Debug.Log("bottun pushed");
      Binding.ChkAppListView();
    }
  }
  
  
}
