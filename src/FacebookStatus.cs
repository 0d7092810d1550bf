/*
 * Drives one Facebook-related widget: its texts, buttons and images are shown or hidden by SDK
 * init or login state, or its buttons follow a shared seed-share timer. The public methods share
 * links, a garden feed post or an app invite. When the user is not logged in, they ask for read
 * permissions and hand a replay handler to the login. After a good login the replay handler calls
 * the same method again, so the logged-in branch can run. Share descriptions and the seed-reward
 * flag are stored in fields so that replay can reuse them. Result handlers log the outcome, and
 * two of them also add seeds or unlock the next world.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FacebookStatus : MonoBehaviour {

	Text[] text;
	Button[] button;
	Image[] image;
	
	/// <summary>
	/// normalOff is the visibility used while the watched condition is false; normalOn is its
	/// inverse, set in Start. Example: with normalOff true, the widget shows while logged out and
	/// hides once FB.IsLoggedIn turns true.
	/// </summary>
	bool normalOn = false;
	public bool normalOff = true;
	
	/// <summary>
	/// onInit watches SDK initialization and onLogin watches login. onShareTimer ties button
	/// interactability to Timers.SeedShareEnable. disable leaves the widget untouched.
	/// </summary>
	public enum fbStatus {onInit, onLogin, disable, onShareTimer};
	public fbStatus status = fbStatus.disable;
	private string shareDescription = string.Empty;
	/// <summary>
	/// Keeps the seed-reward choice for the whole login round trip, because HandleFBInvite replays
	/// FBInvite with this value.
	/// </summary>
	private bool InviteToAddSeeds = false;
	
	void Start() {
		
		// Every text, button and image under this object, the object itself included, is collected
		// once and toggled together.
		text = gameObject.GetComponentsInChildren<Text>();
		button = gameObject.GetComponentsInChildren<Button>();
		image = gameObject.GetComponentsInChildren<Image>();
		
		// SetStatus returns at once in disable and onShareTimer modes, so this only shows or hides
		// the widget in onInit and onLogin modes.
		SetStatus(normalOff);
		
		normalOn = !normalOff;
		
		if (status == fbStatus.onShareTimer) {
		
			foreach (Button b in button) {
				
				b.interactable = Timers.SeedShareEnable;
				
			}
		
		}
		
	}
	
	void Update() {
	
		if (status == fbStatus.disable) return;

		// Runs every frame, so the widget follows init, login or timer changes without needing an
		// event.
		switch (status) {
		
			case fbStatus.onInit:
				
				if (FB.IsInitialized) SetStatus(normalOn);
				else SetStatus(normalOff);
				
				break;

			case fbStatus.onLogin:
				
				if (FB.IsLoggedIn) SetStatus(normalOn);
				else SetStatus(normalOff);

				break;	
				
			case fbStatus.onShareTimer:
				
				if (status == fbStatus.onShareTimer) {
					
					foreach (Button b in button) {
					
						b.interactable = Timers.SeedShareEnable;
						
					}
				
				}
				
				break;	
		
		}
		
	}
	
	private void SetStatus(bool state) {
	
		if (status == fbStatus.disable) return;
		
		if (status == fbStatus.onShareTimer) return;
		
		if (text!=null) {
		
			foreach (Text t in text) {
				t.enabled = state;
			}

		}
		
		if (button!=null) {
	
			foreach (Button b in button) {
				b.enabled = state;
			}

		}
		
		if (image!=null) {
	
			foreach (Image i in image) {
				i.enabled = state;
			}

		}
		
	}
	
	public void FBLogin() {
	
		if (FB.IsInitialized) {
		
		    var perms = new List<string>(){"public_profile", "email", "user_friends"};
		    
		    FB.LogInWithReadPermissions(perms, HandleResult);

		}
		
	}
	
	public void FBLogout() {

		if (FB.IsInitialized) {
		
			FB.LogOut();
		
		}
		
	}
	
	public void FBShare(string description) {
		
		
		// The share opportunity is used up before the network call, so a failed or cancelled share
		// still disables the timer-bound buttons.
		if (status == fbStatus.onShareTimer) {
		
			Timers.SeedShareEnable = false;
			
		}
		
		if (FB.IsLoggedIn) {
		
		    FB.ShareLink(new System.Uri(GameControl.GameUrl), GameControl.GameShareTitle, description, new System.Uri(GameControl.GamePrizeUrl), HandleResult);
			
		} else if (FB.IsInitialized) {
		
			// Saved so HandleFBShare can replay FBShare with the same text after login.
			shareDescription = description;
		
	    	var perms = new List<string>(){"public_profile", "email", "user_friends"};
	    
	    	FB.LogInWithReadPermissions(perms, HandleFBShare);
		
		}
		
		
	}
	
	public void FBInvite(bool AddSeeds) {
		
		if (status == fbStatus.onShareTimer) {
		
			Timers.SeedShareEnable = false;
			
		}
		
		InviteToAddSeeds = AddSeeds;
		
		if (FB.IsLoggedIn) {
		

			// The flag is cleared before sharing, so only this call leads to the seed reward,
			// through HandleResultAddSeeds.
			if (InviteToAddSeeds) {
			
				InviteToAddSeeds = false;
				
				FB.ShareLink(new System.Uri(GameControl.GameItunesUrl), GameControl.GameShareTitleNewSeeds, GameControl.GameShareDescriptionNewSeeds, new System.Uri(GameControl.GameNewSeedsUrl), HandleResultAddSeeds);

			} else {
			
				FB.Mobile.AppInvite(new System.Uri(GameControl.GameItunesUrl), new System.Uri(GameControl.GameGardenUrl), HandleResult);
				
			}

		
		} else if (FB.IsInitialized) {
		
		    var perms = new List<string>(){"public_profile", "email", "user_friends"};

		    FB.LogInWithReadPermissions(perms, HandleFBInvite);
		
		}
		
		
	}
	
	
	public void FBSharePlant() {
		
		if (status == fbStatus.onShareTimer) {
		
			Timers.SeedShareEnable = false;
			
		}
		
		if (FB.IsLoggedIn) {
		
			FB.ShareLink(new System.Uri(GameControl.GameItunesUrl), GameControl.GameShareTitlePlant, GameControl.GameShareDescriptionPlant, new System.Uri(GameControl.GamePlantUrl), HandleResult);
			
		} else if (FB.IsInitialized) {
		
		    var perms = new List<string>(){"public_profile", "email", "user_friends"};
		    
		    FB.LogInWithReadPermissions(perms, HandleFBSharePlant);
		
		}
		
		
	}
	
	public void FBShareGarden() {
		
		
		if (status == fbStatus.onShareTimer) {
		
			Timers.SeedShareEnable = false;
			
		}
		
		if (FB.IsLoggedIn) {
		
			// A feed post rather than a link share; the garden description is passed in two of its
			// text arguments.
			FB.FeedShare(string.Empty, new System.Uri(GameControl.GameItunesUrl), GameControl.GameShareTitleWorld, GameControl.GameShareDescriptionGarden,  GameControl.GameShareDescriptionGarden, new System.Uri(GameControl.GamePlantUrl), GameControl.GameGardenUrl, HandleResult);
		
		} else if (FB.IsInitialized) {
		
		    var perms = new List<string>(){"public_profile", "email", "user_friends"};
		    
		    FB.LogInWithReadPermissions(perms, HandleFBShareGarden);
		
		}
		
		
	}
	
	public void FBShareGardenToOpen() {
		
	
		if (status == fbStatus.onShareTimer) {
		
			Timers.SeedShareEnable = false;
			
		}

		if (FB.IsLoggedIn) {
		
			FB.ShareLink(new System.Uri(GameControl.GameItunesUrl), GameControl.GameShareTitleWorld, GameControl.GameShareDescriptionGarden, new System.Uri(GameControl.GameGardenUrl), HandleOpenWorldResult);
		
		} else if (FB.IsInitialized) {
		
		    var perms = new List<string>(){"public_profile", "email", "user_friends"};
		    
		    FB.LogInWithReadPermissions(perms, HandleFBShareGardenToOpen);
		
		}
		
		
	}
	
	public string ShareGarden() {
		
		// Builds a link by appending the encoded world status to the image URL base.
		string link = GameControl.GameImgUrl;
		
		link += Coding.Encode(GameControl.LevelStatusWorld());
		
		return link;
		
	}
	
	public string SharePlant() {

		string link = GameControl.GameImgUrl;

		link += Coding.Encode(GameControl.LevelStatusPlant());
		
		return link;

	}
	

	protected void HandleFBShareGardenToOpen(IResult result) {


		// A replay runs only when the login result is non-null, has no error, was not cancelled
		// and carries a raw result. Otherwise the request is dropped without a retry.
		if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult)) {
			
			FBShareGardenToOpen();			
			
		}
		
	}
	
	protected void HandleFBShare(IResult result) {

		if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult)) {
			
			FBShare(shareDescription);			
			
		}
		
	}
	
	protected void HandleFBInvite(IResult result) {

		if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult)) {
			
			FBInvite(InviteToAddSeeds);			
			
		}
		
	}
	
	protected void HandleFBShareGarden(IResult result) {

		if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult)) {
			
			FBShareGarden();			
			
		}
		
	}
	
	protected void HandleFBSharePlant(IResult result) {

		if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult)) {
			
			FBSharePlant();			
			
		}
		
	}
	
	protected void HandleResultAddSeeds(IResult result) {
	
		if (result == null) {
			Debug.Log("Null Response");
			return;
		}
		
		// The checks go in this order: error, then cancelled, then a non-empty raw result. So only
		// an error-free, uncancelled, non-empty result counts as success.
		if (!string.IsNullOrEmpty(result.Error)) {
		
			Debug.Log("Error - Check log for details " + result.RawResult);
			
		} else if (result.Cancelled) {
		
			Debug.Log("Cancelled - Check log for details " + result.RawResult);
			
		} else if (!string.IsNullOrEmpty(result.RawResult)) {
			
			Debug.Log("Success - Check log for details " + result.RawResult);
			
			// Seeds are granted only on a successful share result, never on cancel, error or an
			// empty response.
			SackOfSeeds.Add(SackOfSeeds.SeedsInvite);
			
		} else {
		
			Debug.Log("Empty Response");
			
		}
	
	}
	
	protected void HandleOpenWorldResult(IResult result) {
	
		if (result == null) {
			Debug.Log("Null Response");
			return;
		}
		
		if (!string.IsNullOrEmpty(result.Error)) {
		
			Debug.Log("Error - Check log for details " + result.RawResult);
			
		} else if (result.Cancelled) {
		
			Debug.Log("Cancelled - Check log for details " + result.RawResult);
			
		} else if (!string.IsNullOrEmpty(result.RawResult)) {
			
			Debug.Log("Success - Check log for details " + result.RawResult);

			// A successful share closes the unlock window if one is open, then opens the next
			// world.
			if (World.unlockWindow != null) {
				 
				World.unlockWindow.CloseWindow();
				
			}

			World.OpenNext();

		} else {
		
			Debug.Log("Empty Response");
			
		}
	
	}
	
	/// <summary>
	/// Only logs the result class and changes no game state.
	/// </summary>
	protected void HandleResult(IResult result) {
	
		if (result == null) {
			Debug.Log("Null Response");
			return;
		}
		
		if (!string.IsNullOrEmpty(result.Error)) {
		
			Debug.Log("Error - Check log for details " + result.RawResult);
			
		} else if (result.Cancelled) {
		
			Debug.Log("Cancelled - Check log for details " + result.RawResult);
			
		} else if (!string.IsNullOrEmpty(result.RawResult)) {
			
			Debug.Log("Success - Check log for details " + result.RawResult);
			
		} else {
		
			Debug.Log("Empty Response");
			
		}
	
	}
	
}
