namespace model
{
	/// <summary>
	/// Queued after hero data changed; refreshes the top screen when it shows heroes.
	/// </summary>
	public class HeroUpdateModel : Model
	{
		public HeroUpdateModel ()
		{
		}

		public override bool Update ()
		{
			IHeroModule module = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as IHeroModule;
			if (module != null)
			{
				module.UpdateHeroModule();
			}
			return false;
		}
	}
}
