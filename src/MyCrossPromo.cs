/*
 * Downloads a descriptor text and an image at start and shows the image as a clickable button; a
 * click opens the descriptor text as a URL. onetime makes Start run its setup once, the root is
 * kept across scenes, and Reactive re-enables the visuals later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class MyCrossPromo: MonoBehaviour 
{
	private string DescriptorUrl = "https://docs.google.com/uc?export=&id=DESCRIPTOR_FILE_ID";
	
	public bool onetime;
	private string ImageUrl = "https://docs.google.com/uc?export=&id=IMAGE_FILE_ID";
	private string id="com.garvaro.superskyflydaddy";
	public Button bt;
	public RawImage img;
	public bool AdShown;
	public bool LogOn  ;

	public void Reactive()
	{
		img.enabled=true;
		bt.enabled=true;
	}

	// Use this for initialization
	void Start () 
	{
		if (onetime) {
			return;
		}

		DontDestroyOnLoad(transform.root);
		img = GetComponent <RawImage> ();
		bt = GetComponent <Button> ();
		img.enabled = false;
		// AdShown starts true and is cleared if either download fails. Imag reveals the button
		// only if it is still true at that moment.
		AdShown=true;
		StartCoroutine(DownloadJsonDescriptor ());
		StartCoroutine(DownloadImage ());
		transform.root.GetComponent<Canvas> ().sortingOrder = 10;

		bt.onClick.AddListener(()=> {
			play();
		});


		onetime = true;
	}
	
	IEnumerator DownloadJsonDescriptor()
	{
		
		AdShown = true;
		WWW www = new WWW(DescriptorUrl);
		yield return www;
		
		if (www.error != null)
		{
			AdShown = false;
			Debug.LogError("CrossPromo: WWW error: " + www.error);
		} else
		{
			if(LogOn){
				Debug.Log ("CrossPromo: Descriptor downloaded");
			}
			var txt = System.Text.Encoding.UTF8.GetString(www.bytes,0,www.bytes.Length);
			yield return StartCoroutine(HandleResponse(txt));
		}
	}

	IEnumerator HandleResponse(string responseJson)
	{
		
		// The whole downloaded text replaces id, which play passes to Application.OpenURL.
		id = responseJson;
		Debug.Log(responseJson);
		yield return new WaitForEndOfFrame();
		
	}

	IEnumerator DownloadImage()
	{
		
		WWW www = new WWW(ImageUrl);
		yield return www;
		
		if (www.error != null)
		{
			AdShown = false;
			Debug.LogError("Cross Image: WWW error: " + www.error);
		} else
		{
			if(LogOn){
				Debug.Log ("Cross Image: Descriptor downloaded");
			}
			yield return StartCoroutine(Imag(www.texture));
		}
	}
	
	public IEnumerator Imag(Texture texture)
	{
		img.texture = texture;
		yield return new WaitForEndOfFrame();
		// If the descriptor fails only after this check has run, the button stays visible.
		if (AdShown ) {
			bt.gameObject.SetActive(true);
			img.enabled=true;
		}
	}
	public void play()
	{
		Application.OpenURL (id);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
