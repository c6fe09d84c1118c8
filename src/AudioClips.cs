/*
 * Builds a name-to-clip lookup on Awake by pairing each audioNames entry with the audioClips entry
 * at the same index.
 */
using UnityEngine;
using System.Collections.Generic;



public class AudioClips : MonoBehaviour
{
	
		public AudioClip[] audioClips;
		public string[] audioNames;


		[HideInInspector]
		public Dictionary<string, AudioClip> clipDictionary;

		void Awake()
		{
				clipDictionary = new Dictionary<string, AudioClip>();

				for (int i = 0; i < audioClips.Length; i++)
				{
						clipDictionary.Add(audioNames[i], audioClips[i]);
				}

		}





}
