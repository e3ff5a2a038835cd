/*
 * Exposes the most recently started instance through the static obj field.
 */
using System.Security.Cryptography;
using UnityEngine;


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
