/*
 * Shows the logout and logged-in-as objects and the user's nickname while IDNetScript.loginStatus
 * is true, and otherwise hides them and clears the nickname.
 */
using UnityEngine;

public class IDNetMisc : MonoBehaviour {
	public GameObject logout;
	public GameObject loggedinAs;
	public TextMesh nick;

	void Start () {
		nick.text = string.Empty;
	}
	
	void Update () {
		if(IDNetScript.loginStatus)
		{
			logout.SetActive(true);
			loggedinAs.SetActive(true);

			// Read only while the text is empty, so the nickname is fetched once per login.
			if(nick.text == string.Empty)
				nick.text = Idnet.User.Current.Nickname;
		}
		else
		{
			logout.SetActive(false);
			loggedinAs.SetActive(false);
			nick.text = string.Empty;
		}
	}
}
