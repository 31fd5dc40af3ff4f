/*
 * Drives a page indicator in two ways. init lays out count image nodes centred on the parent,
 * cloning the first node as needed, and fills the node at index. setPointIndex instead toggles two
 * children of a fixed set of transforms.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectPoint : MonoBehaviour 
{

	public Transform[] pointsTF;
	//组件
	public List<Image> m_listNode;
	//空白资源
	public Sprite m_spriteNodesEmpty;
	//组件填满资源
	public Sprite m_spriteNodesFill;
	//组件间距
	public float m_nodeInterval = 50f;

	public void init(int index,int count)
	{
		// The first node is the template for clones, so with no nodes nothing happens.
		if (m_listNode.Count <= 0)
		{
			return;
		}
		// l is the row width: count 3 at interval 50 gives 100, so the nodes sit at -50, 0 and 50.
		float l = (count - 1) * m_nodeInterval;

		for (int i = 0; i < count; i++)
		{
			if (i >= m_listNode.Count)
			{
				// Clones take the first node's parent and scale and stay in the list for later
				// calls.
				Image li = Instantiate(m_listNode[0]);
				m_listNode.Add(li);
				li.transform.SetParent(m_listNode[0].transform.parent);
				li.transform.localScale = m_listNode[0].transform.localScale;
			}
			m_listNode[i].gameObject.SetActive(true);
			m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - l / 2f, 0);
			UiMgr.SetSpriteCustom(m_listNode[i], i != index ? m_spriteNodesEmpty : m_spriteNodesFill);
		}
		// Nodes beyond count are hidden, not destroyed, so they can be reused.
		for (int i = count; i < m_listNode.Count; i++)
		{
			m_listNode[i].gameObject.SetActive(false);
		}
	}

	//显示当前position
	public void setPointIndex(int index)
	{
		hidePoints();
		// An index past the array leaves every point in its hidden state.
		if (index < pointsTF.Length)
		{
			// The opposite of hidePoints: child 0 goes off and child 1 comes on.
			pointsTF[index].GetChild(0).gameObject.SetActive(false);
			pointsTF[index].GetChild(1).gameObject.SetActive(true);
		}
	}
	//隐藏所有
	void hidePoints()
	{
		for (int i=0;i<pointsTF.Length;i++)
		{
			pointsTF[i].GetChild(0).gameObject.SetActive(true);
			pointsTF[i].GetChild(1).gameObject.SetActive(false);
		}
	}
}
