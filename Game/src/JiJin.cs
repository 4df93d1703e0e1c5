/*
 * Shows three offers and sends buy requests for them. Awake asks the server for the offer data.
 * SetDate handles the reply by filling the labels and the ids in BTMsg, and BuyDown marks an offer
 * as bought. Each GouMai method sends the stored id of its own slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class JiJin : MonoBehaviour {
	
	public List<GameObject> E = new List<GameObject>();
	public List<GameObject> D = new List<GameObject>();
	public List<UILabel> mLab = new List<UILabel>();
	
	public List<string> BTMsg = new List<string>();
	
	void Awake(){
		Global.mInterClient.IconTalk("foundation",string.Empty,"100");
	}
	
	/// <summary>
	/// Keeps the text before the first '?', splits it on '#' and needs at least three segments,
	/// each State_A_B_Id. State E shows the E object for that slot and D shows the D object. A and
	/// B go to the labels, and B/A is shown as a whole-number ratio, so E_100_250_7 shows 100, 250
	/// and 2. The lists must already hold three E, D and BTMsg entries and nine labels, because
	/// slots are assigned by index.
	/// </summary>
	void SetDate(object msg){
		string newMsg = ((string)msg).Split(new char[]{'?'})[0];
		string[] AllMsg = newMsg.Split(new char[]{'#'});
		
		if(AllMsg.Length > 2){
			string[] offer = AllMsg[0].Split (new char[]{'_'});
			if (offer.Length > 3) {
				switch (offer [0]) {
				case ("E"):
					E [0].SetActive (true);
					D [0].SetActive (false);
					break;
				case ("D"):
					E [0].SetActive (false);
					D [0].SetActive (true);
					break;
				}
				mLab [0].text = offer [1];
				mLab [1].text = offer [2];
				int JiJin;
				int.TryParse(offer [1],out JiJin);
				int Yu;
				int.TryParse(offer [2],out Yu);
				mLab [2].text = (Yu/JiJin).ToString ()+"倍";
				
				BTMsg[0] = offer [3];
			}
			
			string[] offer1 = AllMsg[1].Split (new char[]{'_'});
			if (offer1.Length > 3) {
				switch (offer1 [0]) {
				case ("E"):
					E [1].SetActive (true);
					D [1].SetActive (false);
					break;
				case ("D"):
					E [1].SetActive (false);
					D [1].SetActive (true);
					break;
				}
				mLab [3].text = offer1 [1];
				mLab [4].text = offer1 [2];
				int JiJin1;
				int.TryParse(offer1 [1],out JiJin1);
				int Yu1;
				int.TryParse(offer1 [2],out Yu1);
				mLab [5].text = (Yu1/JiJin1).ToString ()+"倍";
				
				BTMsg[1] = offer1 [3];
			}
			
			string[] offer2 = AllMsg[2].Split (new char[]{'_'});
			if (offer2.Length > 3) {
				switch (offer2 [0]) {
				case ("E"):
					E [2].SetActive (true);
					D [2].SetActive (false);
					break;
				case ("D"):
					E [2].SetActive (false);
					D [2].SetActive (true);
					break;
				}
				mLab [6].text = offer2 [1];
				mLab [7].text = offer2 [2];
				int JiJin2;
				int.TryParse(offer2 [1],out JiJin2);
				int Yu2;
				int.TryParse(offer2 [2],out Yu2);
				mLab [8].text = (Yu2/JiJin2).ToString ()+"倍";
				
				BTMsg[2] = offer2 [3];
			}
		}
	}
	
	/// <summary>
	/// Compares the reply id with the stored ids and switches only the first matching slot to its D
	/// state.
	/// </summary>
	void BuyDown(object msg){
		string newMsg = ((string)msg).Split(new char[]{'?'})[0];
		for(int i=0;i<BTMsg.Count;i++){
			if(BTMsg[i] == newMsg){
				E[i].SetActive (false);
				D[i].SetActive (true);
				break;
			}
		}
	}
	
	public void GouMai1(){
		
		Global.mInterClient.IconTalk("foundation",string.Empty,BTMsg[0]);
	}
	
	public void GouMai2(){
		
		Global.mInterClient.IconTalk("foundation",string.Empty,BTMsg[1]);
	}
	
	public void GouMai3(){
		
		Global.mInterClient.IconTalk("foundation",string.Empty,BTMsg[2]);
	}
	
	public void PlaySound(){
		Global.OpenCloseSound();
	}
}
