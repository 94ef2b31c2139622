/*
 * Opens store and privacy links for UI buttons, choosing where to go from Application.companyName.
 * OpenPrivacyPolicyUrl and OpenGameURL are wired to button events, and isMoreGames, set per button
 * in the Inspector, switches OpenGameURL between this app's own listing and the publisher's
 * catalogue. One company name sends the own-listing link to the Amazon Appstore and opens no
 * privacy link. Every other name goes to Google Play. Each press reads the company name again, and
 * no state is kept between calls.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour {
	/// <summary>
	/// When true, OpenGameURL opens the publisher's catalogue instead of this app's own store page.
	/// </summary>
	public bool isMoreGames;

	/// <summary>
	/// For the company name checked here nothing opens; otherwise the URL comes from
	/// GBNHZinit.GetPrivacyPolicyUrl at the moment of the press.
	/// </summary>
	public void OpenPrivacyPolicyUrl() {
		if(Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix"){
            Application.OpenURL(GBNHZinit.GetPrivacyPolicyUrl());
		}
	}

	public void OpenGameURL() {
		if(!isMoreGames) {
			if(Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix"){
				Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
			} else {
				// The same bundle id, sent as an Amazon Appstore web link, for the one company
				// excluded above.
				Application.OpenURL ("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
			}
		} else {
            // Spaces are removed before comparing, so a company name entered with spaces still
            // matches. This first name leads to an Amazon brand search and the others to Google
            // Play developer pages. A name that matches no branch opens nothing.
            if (Application.companyName.Replace(" ","") == "ValnoNix") {
                Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Amazing%203D%20Games&node=2350149011");

            } else if (Application.companyName.Replace(" ", "") == "FensaZo") {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=FensaZo");

            } else if (Application.companyName.Replace(" ", "") == "TalneDex") {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneDex");

            } else if (Application.companyName.Replace(" ", "") == "DalbeVex"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Trigger%20Team");

            } else if (Application.companyName.Replace(" ", "") == "LANRIDOR"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc");

            } else if (Application.companyName.Replace(" ", "") == "DorsaTix"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=DorsaTix");

            } else if (Application.companyName.Replace(" ", "") == "TalneLor"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneLor");

            } else if (Application.companyName.Replace(" ", "") == "ZendeVex"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=ZendeVex");

            } else if (Application.companyName.Replace(" ", "") == "BribeRio" ||
                Application.companyName.Replace(" ", "") == "ValdaBex"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=BribeRio");

            } else if (Application.companyName.Replace(" ", "") == "NorroTec"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=NorroTec");

            } else if (Application.companyName.Replace(" ", "") == "ValdaTix"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Cartoon+World+Games");

            } else if (Application.companyName.Replace(" ", "") == "FenviVo"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Big%20Mad%20Games");

            } else if (Application.companyName.Replace(" ", "") == "GalnoNor"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Pixel%20Island");

            } else if (Application.companyName.Replace(" ", "") == "TorsaVia"){
                // Some publishers are reached by a numeric developer id (the dev?id= form) rather
                // than by a developer name.
                Application.OpenURL("https://play.google.com/store/apps/dev?id=7778566107506675825");

            } else if (Application.companyName.Replace(" ", "") == "BranoTor"){
                Application.OpenURL("https://play.google.com/store/apps/dev?id=8085854284522946035");

            } else if (Application.companyName.Replace(" ", "") == "IxdaLix"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Fair+Casino+Games");

            } else if (Application.companyName.Replace(" ", "") == "IxsaRo"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Wild%20Animals%20Life");

            } else if (Application.companyName.Replace(" ", "") == "CalroLor"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Go%20Reality");

            } else if (Application.companyName.Replace(" ", "") == "MelleTo"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Life%20Sim%20Games");

            } else if (Application.companyName.Replace(" ", "") == "TorroVik"){
                Application.OpenURL("https://play.google.com/store/apps/developer?id=TorroVik");
            }
		}
	}
}
