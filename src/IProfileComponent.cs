using System;
using com.torvinex.pangolin.model;

/// <summary>
/// A part of the player profile that loads from and saves to the profile transfer object.
/// </summary>
public interface IProfileComponent : IDisposable
{
	void PopulateFromTO(UserProfileTO userProfile);
	void PopulateToTO(UserProfileTO userProfile);
}
