using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// One chapter page of the dungeon map. It slides in with Show(from) and out with Remove(to), after
/// which it is destroyed.
/// </summary>
public class UIDungeonChapter : MonoBehaviour
{
	public UIDungeonChapterMap Map;
	public LinkedListNode<DungeonChapter> Chapter;
	public bool TweenCompleted = true;

	private DungeonState _query;

	public void SetQuery(DungeonState state)
	{
		_query = state;
	}

	public void SetChapter(LinkedListNode<DungeonChapter> chapter)
	{
		Chapter = chapter;
		Map.SetNodes(chapter, _query);
	}

	public void Show()
	{
		HOTween.Kill(transform);
		transform.localPosition = Vector3.zero;
		TweenCompleted = true;
	}

	public void Show(Vector3 from)
	{
		transform.localPosition = from;
		MoveTo(Vector3.zero, null);
	}

	public void Remove(Vector3 to)
	{
		MoveTo(to, RemoveFromView);
	}

	public void RemoveFromView()
	{
		Destroy(gameObject);
	}

	private void MoveTo(Vector3 position, Action onComplete)
	{
		TweenCompleted = false;
		HOTween.To(transform, 0.3f, new TweenParms().Prop("localPosition", position).OnComplete(() =>
		{
			TweenCompleted = true;
			if (onComplete != null)
			{
				onComplete();
			}
		}));
	}
}

/// <summary>
/// The map of a chapter: a node per dungeon of the chapter, the arrow at the queried one, and the
/// hand at the item that the running tutorial waits for.
/// </summary>
public class UIDungeonChapterMap : MonoBehaviour
{
	public UIDungeonChapterNode_Base NodePrefab;
	public float Spacing = 120f;
	public readonly List<UIDungeonChapterNode_Base> Nodes = new List<UIDungeonChapterNode_Base>();

	public GameObject Arrow { get; set; }

	public UIQueryDungeonsHand Hand { get; set; }

	private void LateUpdate()
	{
		if (Hand == null)
		{
			return;
		}
		tk2dUIItem target = mySingleton<MyTutorialManager>.Instance.GetTriggerItem();
		Hand.gameObject.SetActive(target != null);
		if (target != null)
		{
			Hand.transform.position = target.transform.position;
		}
	}

	public void SetNodes(LinkedListNode<DungeonChapter> chapter, DungeonState query)
	{
		NodePrefab.gameObject.SetActive(false);
		foreach (UIDungeonChapterNode_Base old in Nodes)
		{
			Destroy(old.gameObject);
		}
		Nodes.Clear();
		for (LinkedListNode<DungeonState> state = chapter.Value.First; state != null && state.Value.Chapter == chapter; state = state.Next)
		{
			UIDungeonChapterNode_Base node = Instantiate(NodePrefab) as UIDungeonChapterNode_Base;
			node.transform.parent = transform;
			node.transform.localPosition = new Vector3(Nodes.Count * Spacing, 0f, 0f);
			node.name = "Node" + Nodes.Count;
			node.gameObject.SetActive(true);
			node.SetData(state);
			Nodes.Add(node);
			if (Arrow != null && state.Value == query)
			{
				Arrow.transform.localPosition = node.transform.localPosition + new Vector3(0f, 60f, 0f);
				Arrow.SetActive(true);
			}
		}
	}
}

/// <summary>
/// A dungeon on the chapter map; a touch opens the chapter's difficulties.
/// </summary>
public class UIDungeonChapterNode_Base : MonoBehaviour
{
	public tk2dUIItem UIItem;
	public TextMesh Name;
	public LinkedListNode<DungeonState> Data;

	private void Awake()
	{
		UIItem.OnClick += OnItemClick;
	}

	public void SetData(LinkedListNode<DungeonState> data)
	{
		Data = data;
		Name.text = data.Value.dungeonConfig.name;
	}

	private void OnItemClick()
	{
		UIDungeonNewDifficulty ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_DungeonNewDifficulty) as UIDungeonNewDifficulty;
		ui.SetChapter(Data.Value.Chapter);
	}
}
