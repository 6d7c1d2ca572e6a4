/*
 * A MonoBehaviour whose Start and Update bodies are empty; its only state is a static field named
 * _this, typed as TrophyManager.
 */
using UnityEngine;
using Newtonsoft.Json;
using Firebase;
using Firebase.Database;
using Firebase.Auth;
using Firebase.Storage;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour {
	public static TrophyManager _this;
	
    void Start()
    {
        
    }

    void Update()
    {

    }
}
