// Stand-in for the PlayFab client SDK (a game server): the request and result models the game
// sends and reads. Plain data, no behaviour.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest
	{
		public string TitleId;
		public bool? CreateAccount;
		public string CustomId;
	}

	public class LoginWithFacebookRequest
	{
		public string TitleId;
		public bool? CreateAccount;
		public string AccessToken;
	}

	public class LoginResult
	{
		public string PlayFabId;
		public bool NewlyCreated;
	}

	public class UpdateUserDataRequest
	{
		public Dictionary<string, string> Data;
	}

	public class UpdateUserDataResult
	{
	}

	public class GetUserDataRequest
	{
		public string PlayFabId;
		public List<string> Keys;
	}

	public class GetUserDataResult
	{
		public Dictionary<string, UserDataRecord> Data;
	}

	public class UserDataRecord
	{
		public string Value;
	}
}
