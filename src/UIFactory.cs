using UnityEngine;

/// <summary>
/// Makes the UI parts that screens create at run time: tips, effects, dungeon chapters.
/// </summary>
public class UIFactory
{
	private static UIFactory _instance;

	public static UIFactory Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UIFactory();
			}
			return _instance;
		}
	}

	/// <summary>
	/// A hidden tip from the view named after its class, e.g. UI/SkillTips.
	/// </summary>
	public T CreateTipInstance<T>(TipsType type) where T : TipBase
	{
		GameObject go = Object.Instantiate(Resources.Load("UI/" + typeof(T).Name)) as GameObject;
		go.name = typeof(T).Name;
		T tip = go.GetComponent<T>();
		tip.Type = type;
		tip.Hide();
		return tip;
	}

	public UIEffect CreateUIEffect(UIEffectType type)
	{
		UIEffect effect = new GameObject(type.ToString()).AddComponent<UIEffect>();
		effect.Type = type;
		return effect;
	}

	/// <summary>
	/// A chapter page from UI/UIDungeonChapter, named after the chapter.
	/// </summary>
	public GameObject CreateDungeonChapter(DungeonChapter chapter)
	{
		GameObject go = Object.Instantiate(Resources.Load("UI/UIDungeonChapter")) as GameObject;
		go.name = "Chapter" + chapter.id;
		return go;
	}

	public void DestroyAwardItem(UIAwardItems item)
	{
		Object.Destroy(item.gameObject);
	}
}
