namespace RemotingServicesNs
{
	/// <summary>
	/// Interface for services defining listeners to the Social Data
	/// </summary>
	public interface ISocialServiceListener
	{
		/// <summary>
		/// Get accessor to the Credentials for the active user
		/// </summary>
		Credentials credentials { get; }


		/// <summary>
		/// Send command to load credentials from the registered social socket
		/// </summary>
		void LoadCredentialsFromSocialService ();


		/// <summary>
		/// Send command to save new authorization info to registerd social socket in use
		/// </summary>
		void SaveAuthInfoToSocialService ();


		/// <summary>
		/// load of new authorization info to the registered social socket
		/// </summary>
		void SaveAuthInfoToSocialService (Credentials newCredentials);

	}
}
