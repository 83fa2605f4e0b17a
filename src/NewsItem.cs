/*
 * Plain data holder for one news entry: id, header and text.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NewsItem
{
	public string newsId;

	public string header;

	public string text;
}
