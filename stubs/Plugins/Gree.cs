// Stand-in for the GREE platform plugin (namespace Gree: Authorizer, User, Score, Dashboard).
// Sign-in is refused: Login calls its failure callback, and scores reported without a signed-in
// user fail.
// Callbacks run at once, during the call.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gree
{
	public class User
	{
		public string id;
	}

	public static class Authorizer
	{
		public static void Login(Action<User> onSuccess, Action<string> onFailure)
		{
			if (onFailure != null) onFailure("login refused");
		}
	}

	public class Score
	{
		public Score(string leaderboardId, int score) { }

		/// <summary>Fails: nobody is signed in.</summary>
		public void ReportScore(Action<bool> callback)
		{
			if (callback != null) callback(false);
		}
	}

	public static class Dashboard
	{
		/// <summary>Prints that the dashboard opened, with its parameters in key order.</summary>
		public static void Launch(Hashtable parameters)
		{
			var pairs = new List<string>();
			foreach (DictionaryEntry e in parameters) pairs.Add(e.Key + "=" + e.Value);
			pairs.Sort(StringComparer.Ordinal);
			Engine.Print("[gree] dashboard " + string.Join(" ", pairs.ToArray()));
		}
	}
}
