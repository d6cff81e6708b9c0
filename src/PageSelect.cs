/*
 * Holds a page count and the zero-based page that page dots highlight.
 */
using UnityEngine;

public class PageSelect : MonoBehaviour {
	public int maxPage;
	public int nowPage;
}
