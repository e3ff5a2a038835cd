/*
 * Older loading screen that starts data loading once when NetManage signals and shows download
 * percent, 0 while nothing is counted.
 */
using UnityEngine;

public class UI_Loading_old : MonoBehaviour
{
	UILabel _txtDownload = null;
	int 	_count;

	void Start()
	{
		_txtDownload = transform.FindChild("Label").GetComponent<UILabel>();
		_count = 0;
	}

	void Update()
	{
		if( NetManage.Init()._startLoader!=0 && _count==0 )
		{
			NetManage.Init()._startLoader = 0;
			_count++;
			Main.MainCoroutine(Main.StartLoadData());
		}

		int percent = 0;
		if(bundle_loader._downloadCount != 0)
			percent = (int)((bundle_loader._downloadCurr/bundle_loader._downloadCount)*100);
		_txtDownload.text = string.Format("正在下載必要的檔案...{0}%\n請將裝置保持在 WIFI 訊號良好的環境中",percent);
	}
}
