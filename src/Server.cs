/*
 * Keeps one Server object alive across scene loads and downloads JSON from url with WWW when it
 * starts. On success the parsed body is exposed through ServerObject, HasServerData becomes true
 * and OnDataRecived fires; on an error OnDataFailedToRecive fires instead. Each event fires once
 * per request, so handlers must be attached before the request finishes.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;


public class Server : MonoBehaviour 
{
	public delegate void DataRecived();
	public delegate void DataReciveFailed();
	public static event  DataRecived OnDataRecived;
	public static event DataReciveFailed OnDataFailedToRecive;
	public bool Isreviewed;
	public string url = "https://adserver.example/adserver/public/application/638";
	JObject _serverObject;
	
	public JObject ServerObject
	{
		get
		{
			return _serverObject;
		}
	}
	
	static Server _instance;
	public static Server instance
	{
		get
		{
			if(_instance == null)
			{
				// When read before any Awake has run, the getter finds an existing Server in the
				// scene and marks it to survive scene loads.
				_instance = FindObjectOfType(typeof(Server)) as Server;
				DontDestroyOnLoad(_instance.gameObject);
				return _instance;
			}
			
		
			else
			{
				return _instance;
			}
		}
	}
	
	
	
	void Awake()
	{
		if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
		} else {
            // A second Server, for example from reloading a scene that contains one, removes its
            // own GameObject so that only the first one keeps running.
            if (this != _instance){
                Destroy(gameObject); 
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		WWW www = new WWW (url);
               
		StartCoroutine(WaitForRequest(www));
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
           if (www.error == null)
           {
               Debug.Log("WWW Ok!: " + www.text);
			   _serverObject = JObject.Parse(www.text);
			   _isDataRecived = true;
			   OnDataRecived();
           } else {
			   _isDataRecived = false;
			   OnDataFailedToRecive();
               Debug.Log("WWW Error: "+ www.error);
           }
   }
   
    bool _isDataRecived;
   public bool HasServerData
   {
   	get
   	{
   		return _isDataRecived;
   	}
   }
   
  
}
