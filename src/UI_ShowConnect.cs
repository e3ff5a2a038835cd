using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

using RestSharp;
using P31RestKit;
using P31;

public class UI_ShowConnect : UIBase
{
	public static UI_ShowConnect obj;
	void Start()
	{
		obj = this;
	}
	void Update()
	{
	}
}
