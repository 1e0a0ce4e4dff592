/*
 * At scene start, this registers two Game Center handlers and then sends three requests:
 * authentication, achievement metadata and achievements. The handlers go first, so callbacks from
 * those requests find them attached. Loaded metadata is kept in the achievementMetadata field, and
 * a successful sign-in requests the local player's photo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

	public class GCStart : MonoBehaviour
	{
		List<GameCenterAchievementMetadata> achievementMetadata;
		static  Action co;
		
		void Start()
		{
			// listen for changes to the authentication state
			GameCenterManager.achievementMetadataLoaded += ( achievementMetadata ) => this.achievementMetadata = achievementMetadata;
			GameCenterManager.playerAuthenticated += () =>  // load the local player's picture
			{
				GameCenterBinding.loadProfilePhotoForLocalPlayer();
			};
	
			GameCenterBinding.authenticateLocalPlayer();
			GameCenterBinding.retrieveAchievementMetadata();
			GameCenterBinding.getAchievements();
		}
		
		
		void OnGUI()
		{
		}
	}
