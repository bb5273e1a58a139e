/*
 * Button handlers that forward clicks to DXAdTool.Instance's privacy-policy and more-games calls.
 */
using UnityEngine;
using UnityEngine.UI;	
public class yszcAndMoreGame : MonoBehaviour {
   public void onClickYSZC()
   {
	  DXAdTool.Instance.ShowYSZC();	
   }
   public void onClickMore()
   {
	  DXAdTool.Instance.ShowMoreGame();
   }
}
