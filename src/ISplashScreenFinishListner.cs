using UnityEngine;

/// <summary>
/// Told when the splash sequence ends; nothing calls it, so it has no members.
/// </summary>
public interface ISplashScreenFinishListner {
}
