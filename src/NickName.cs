/*
 * Serializable pair of a title text and an integer points value.
 */
using UnityEngine;

[System.Serializable]
public class NickName
{
	public string title;
	public int points;
}
