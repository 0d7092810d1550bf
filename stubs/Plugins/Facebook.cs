// Stand-in for the Facebook SDK for Unity (Facebook.Unity): no network; init, login, shares and invites
// answer at once like a logged-in user, and `FB.FailNext = "reason"` makes the next answer carry that Error.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public enum ShareDialogMode { DEFAULT }

	public static class FB {

		class Result : IResult {
			public string Error { get; set; }
			public bool Cancelled { get; set; }
			public string RawResult { get; set; }
		}

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		// Stand-in only: the next answering call (Init, login, share, invite) fails with this Error.
		public static string FailNext;

		// Stand-in only: back to the state of a fresh start (not initialized, logged out, no failure queued).
		public static void Reset() {
			IsInitialized = IsLoggedIn = false;
			FailNext = null;
		}

		// The stand-in shows no dialog over the game, so onHideUnity is never called.
		public static void Init(Action onInitComplete, Action<bool> onHideUnity) {
			string error = TakeFailure();
			IsInitialized = error == null;
			if (error != null) Debug.Log("Facebook Init failed: " + error);
			onInitComplete();
		}

		public static void ActivateApp() {
			Debug.Log("Facebook ActivateApp");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback) {
			Answer("LogInWithReadPermissions " + string.Join(",", permissions), callback, true);
		}

		public static void LogOut() {
			IsLoggedIn = false;
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IResult> callback) {
			Answer("ShareLink " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL, callback);
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, Action<IResult> callback) {
			Answer("FeedShare " + link + " \"" + linkName + "\" \"" + linkCaption + "\" " + picture + " " + mediaSource, callback);
		}

		public static void LogAppEvent(string logEvent, float valueToSum, Dictionary<string, object> parameters) {
			Debug.Log("Facebook event " + logEvent + " " + valueToSum + Describe(parameters));
		}

		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters) {
			Debug.Log("Facebook purchase " + logPurchase + " " + currency + Describe(parameters));
		}

		public static class Mobile {

			public static ShareDialogMode ShareDialogMode { get; set; }

			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, Action<IResult> callback) {
				Answer("AppInvite " + appLinkUrl + " " + previewImageUrl, callback);
			}
		}

		static string TakeFailure() {
			string error = FailNext;
			FailNext = null;
			return error;
		}

		// Answers the call through its callback (a successful login logs in first).
		static void Answer(string call, Action<IResult> callback, bool login = false) {
			string error = TakeFailure();
			if (error == null && login) IsLoggedIn = true;
			callback(new Result { Error = error, RawResult = error == null ? call : call + " failed: " + error });
		}

		static string Describe(Dictionary<string, object> parameters) {
			string text = "";
			if (parameters != null) foreach (KeyValuePair<string, object> p in parameters) text += " " + p.Key + "=" + p.Value;
			return text;
		}
	}
}
