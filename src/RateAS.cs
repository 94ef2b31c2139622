/*
 * Drives a five-star rating widget. A button passes its star count to RateAsButton, which lights
 * that many stars and then sends the player to either email or a store page. Scores below four
 * open a mail draft addressed according to the company name, and four or five open the Play Store
 * listing. One company name always goes to the Amazon Appstore instead. Disabling the object turns
 * every star off, so the widget starts blank when shown again.
 */
using UnityEngine;

public class RateAs : MonoBehaviour {
	
	public GameObject[] starsOn; // 5 starts
	public GameObject[] starsOff; // 5 starts

	string email = "feedback08@mail.example";

	void OnDisable() {
		for (int i = 0; i < 5; i++){
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}
	}

	void Awake() {
		email = GetEmail ();
	}

	/// <summary>
	/// Maps the lower-cased, trimmed company name to a feedback address. An unknown name gives an
	/// empty string, which produces a mailto link with no recipient.
	/// </summary>
	string GetEmail() {
		string result = string.Empty;
		result = Application.companyName;
		result = result.ToLower ().Trim();
		switch (result) {
		case "dorsatix": result = "feedback01@mail.example"; break;
		case "talnedex": result = "feedback02@mail.example"; break;
		case "talnelor": result = "feedback03@mail.example"; break;
		case "dalbevex" : result = "feedback04@mail.example"; break;
		case "fensazo": result = "feedback05@mail.example"; break;
		case "zendevex": result = "feedback06@mail.example"; break;
		case "briberio": result = "feedback07@mail.example"; break;
		case "lanridor": result = "feedback08@mail.example"; break;
		case "norrotec" : result = "feedback09@mail.example"; break;
		case "fenvivo": result = "feedback10@mail.example"; break;
		case "valdatix": result = "feedback11@mail.example"; break;
		case "galnonor": result = "feedback12@mail.example"; break;
		case "torsavia": result = "feedback13@mail.example"; break;
		case "branotor": result = "feedback14@mail.example"; break;
		case "ixsaro": result = "feedback15@mail.example"; break;
		case "melleto": result = "feedback16@mail.example"; break;
        case "calrolor": result = "feedback17@mail.example"; break;
        default: result = string.Empty; break;
		}
		return result;
	}

	public void RateAsButton(int n) {
		// For n = 3, stars 0–2 switch on and stars 3–4 switch off. n must be 0–5, or the arrays
		// are indexed out of range.
		for (int i = 0; i < n; i++){
			starsOn[i].SetActive(true);
			starsOff[i].SetActive(false);
		} for (int i = n; i < 5; i++){
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}
		if(Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix"){
			if(n < 4){
				Application.OpenURL ("mailto:" + GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
			} else {
				Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
			}
		} else {
			Application.OpenURL ("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
		}
	}
}
