using UnityEngine;

/// <summary>
/// Makes the UI parts that screens create at run time: tips, effects, dungeon chapters.
/// </summary>
public class UIFactory : mySingleton<UIFactory>
{
	/// <summary>
	/// A hidden tip from the view named after its class, e.g. UI/SkillTips.
	/// </summary>
	public T CreateTipInstance<T>(TipsType type) where T : TipBase
	{
		T tip = mySingleton<MyUIManager>.Instance.CreateView<T>("UI/" + typeof(T).Name);
		tip.Hide();
		return tip;
	}

	public UIEffect CreateUIEffect(UIEffectType type)
	{
		return new GameObject(type.ToString()).AddComponent<UIEffect>();
	}

	/// <summary>
	/// A chapter page from UI/UIDungeonChapter, named after the chapter.
	/// </summary>
	public GameObject CreateDungeonChapter(DungeonChapter chapter)
	{
		GameObject go = mySingleton<MyUIManager>.Instance.CreateView<UIDungeonChapter>("UI/UIDungeonChapter").gameObject;
		go.name = "Chapter" + chapter.id;
		return go;
	}

	public void DestroyAwardItem(UIAwardItems item)
	{
		Object.Destroy(item.gameObject);
	}
}
