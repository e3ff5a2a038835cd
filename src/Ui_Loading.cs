/*
 * Loading screen. Start sets the logo and version label and starts Main.StartLoadData. Update
 * either handles bundle errors or eases a percentage label and stage image toward the download
 * progress.
 */
using UnityEngine;
 
public class UI_Loading: MonoBehaviour {
	
	UILabel		_txtDownload = null;
	UITexture[]	_texture = null;
	float last_p;
	
	void Start () {
		UI2DSprite us = transform.FindChild("2D Sprite").GetComponent<UI2DSprite>();
		us.sprite2D = Resources.Load<Sprite>("PreLoad/logo_talderio");

		_texture = new UITexture[3];
		_texture[0] = transform.FindChild("01").GetComponent<UITexture>();
		_texture[1] = transform.FindChild("02").GetComponent<UITexture>();
		_texture[2] = transform.FindChild("03").GetComponent<UITexture>();
		
		_texture[0].gameObject.SetActive(false);

		_txtDownload = transform.FindChild("03").FindChild("Label").GetComponent<UILabel>();
		_txtDownload.color = _texture[2].color;
		Main.MainCoroutine(Main.StartLoadData());

		UILabel _txtVer = transform.FindChild("ver").GetComponent<UILabel>();
		_txtVer.text = string.Format("ver G{0}-{1}:{2}", 47, bundle_loader._VER, bundle_loader._VER_A);

		last_p = 0;
	}

	void Update  () {
		if(game_global._error != 0)
		{
			// Once the termination flag is set, Update does nothing, so the store page opens only
			// once.
			if((game_global._error & game_global._ERROR_TERMINATION) != 0 )
				return;
			
			if((game_global._error & game_global._ERROR_BUNDLE) != 0 )
			{
				_texture[0].gameObject.SetActive(true);

				string tmp = Application.bundleIdentifier;
				Application.OpenURL("market://details?id=com.example.test");
				game_global._error |= game_global._ERROR_TERMINATION;
			}
		}
		else
		{
			// With no downloads counted, progress resets to 0 and no division happens.
			if(bundle_loader._downloadCount == 0)
			{
				last_p = 0;
			}
			else
			{
				float p = bundle_loader._downloadCurr/bundle_loader._downloadCount*100;
				
				// The target gets a 20-point offset, and last_p moves 1% of the gap toward it each
				// frame, never backwards, capped at 100. For example, target 70 from 0 gives 0.7.
				// Thresholds 30/50/70 then pick the stage image.
				p+=20;
				float v = (p-last_p)*0.01f;
				if(v<0) v = 0;
				last_p+=v;
				if( last_p>100 ) last_p = 100;
				if(last_p < 30) _texture[2].mainTexture = Resources.Load("PreLoad/2-1") as Texture;
				else if(last_p < 50) _texture[2].mainTexture = Resources.Load("PreLoad/2-2") as Texture;
				else if(last_p < 70) _texture[2].mainTexture = Resources.Load("PreLoad/2-3") as Texture;
				else _texture[2].mainTexture = Resources.Load("PreLoad/2-4") as Texture;
			}

			_txtDownload.text = string.Format("{0}%",(int)last_p);
		}
	}
}
