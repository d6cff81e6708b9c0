/*
 * Builds one indicator Image per selector page, lays them out in a line, and each frame marks the
 * current page with choosePoint and the others with noChoosePoint. Creation waits 0.1 seconds
 * after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class PagePoint1 : MonoBehaviour {

	public Sprite choosePoint;
	public Sprite noChoosePoint;
	public List<Image> points = new List<Image>();
	public float xDistance = 10;
	public float yDistance = 0;
	public Vector2 positionOffset = new Vector2(0,0);
	public PageSelect selector;
	public bool freashPositionInRuntime;
	void Start () {
		points.Clear();
		// The list stays empty until Creat runs, and while it is empty FreashPoint does nothing.
		Invoke("Creat",0.1f);
	}

	public void Creat()
	{
		// Creat can run again. It first destroys the earlier points and skips any that are already
		// destroyed.
		for(int i = 0;i < points.Count;i++)
		{
			if(points[i]!=null)
			Destroy(points[i].gameObject);
		}
		points.Clear();
		
		for(int i = 0;i < selector.maxPage;i++)
		{
			GameObject obj = new GameObject();
			// The size starts at zero; SetNativeSize later sizes each point from its sprite.
			obj.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
			obj.name = "point" + i;
			obj.transform.SetParent(transform);
			obj.transform.localScale = Vector3.one;
			
			points.Add(obj.GetComponent<Image>());
		}
		FreashPosition();
	}

	void FreashPosition()
	{
		for(int i = 0;i < points.Count;i++)
		{
			// For example, xDistance 10, yDistance 0 and a zero offset place point 2 at (20, 0).
			points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance,i * yDistance) + positionOffset;
		}
	}
	void FreashPoint()
	{
		if(points.Count != 0)
		{
			for(int i = 0;i < points.Count;i++)
			{
				points[i].sprite = noChoosePoint;
				points[i].SetNativeSize();
			}
			// nowPage must be below the number of points created, so rerun Creat when maxPage
			// changes.
			points[selector.nowPage].sprite = choosePoint;
			points[selector.nowPage].SetNativeSize();
		}
	}
	
	void Update () {
		if(freashPositionInRuntime)
		FreashPosition();
		FreashPoint();
	}
}
