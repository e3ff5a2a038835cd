/*
 * Builds one row per child of _data by reusing and cloning the Server_1 template. Picking a row
 * copies that server element into the first UI_Login entry, reapplies it and closes the panel;
 * closing without picking leaves UI_Login as it was. _data and _pl must be set before Start runs.
 */
using System.Security;
using UnityEngine;

// 登入畫面的「全部伺服器」(mb_0143): 列出 server.xml 的每個伺服器, 點一個就選為 UI_Login 的推薦伺服器
public class UI_AllServer : MonoBehaviour
{
	public SecurityElement _data;
	public UI_Login _pl;

	UI_Login.Serv_a[] _sa;

	void Start()
	{
		UIEventListener.Get(transform.FindChild("X_BT").gameObject).onClick = ButtonClose;

		// 跟 UI_Login 一樣, 新的伺服器在前
		Transform example = transform.FindChild("Scroll View").FindChild("Server_1");
		int n = _data.Children.Count;
		_sa = new UI_Login.Serv_a[n];
		for (int i = 0; i < n; i++)
		{
			Transform tf = example;
			if (i > 0)
			{
				tf = ((GameObject)Instantiate(example.gameObject)).transform;
				tf.parent = example.parent;
				tf.localScale = example.localScale;
			}
			// Rows stack 80 units apart in reverse child order. With 3 children, rows 0, 1 and 2
			// show children 2, 1 and 0 at y offsets 0, -80 and -160.
			tf.localPosition = new Vector3(example.localPosition.x, example.localPosition.y - 80 * i, 0);
			_sa[i] = new UI_Login.Serv_a();
			_sa[i]._d = (SecurityElement)_data.Children[n - 1 - i];
			_sa[i]._tf = tf;
			_sa[i].apply();
			UIEventListener.Get(tf.gameObject).onClick = ButtonServ;
		}
	}

	void ButtonServ(GameObject button)
	{
		for (int i = 0; i < _sa.Length; i++)
		{
			if (_sa[i]._tf.gameObject != button)
				continue;
			_pl._ap[0]._d = _sa[i]._d;
			_pl._ap[0].apply();
		}
		gameObject.SetActive(false);
	}

	void ButtonClose(GameObject button)
	{
		gameObject.SetActive(false);
	}
}
