namespace model
{
	/// <summary>
	/// Queued after hero data changed; refreshes the top screen when it shows heroes and is active
	/// (a screen not active yet refreshes as it becomes active).
	/// </summary>
	public class HeroUpdateModel : Model
	{
		public HeroUpdateModel ()
		{
		}

		public override bool Update ()
		{
			UIBase top = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop();
			IHeroModule module = top as IHeroModule;
			if (module != null && top.IsActived)
			{
				module.UpdateHeroModule();
			}
			return false;
		}
	}
}
