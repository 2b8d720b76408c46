/*
 * Sends the player straight to the MainMenu scene as soon as it starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MidScreenScript : MonoBehaviour
{
	public virtual void Start()
	{
		Application.LoadLevel("MainMenu");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
