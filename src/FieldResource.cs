namespace Briletro
{
	/// <summary>
	/// The field's shared resources: effects that several screens use, loaded when the field starts
	/// (Load) and released with it (Unload). The harvest effects load on demand and belong to the
	/// caller.
	/// </summary>
	public class FieldResource
	{
		public IResource housingWarpEffectResource;
		public IResource housingWarp2EffectResource;
		public IResource uiBuildGreatSuccessEffectResource;

		public void Load()
		{
			housingWarpEffectResource = ResourceManager.Load("effects/housing_warp");
			housingWarp2EffectResource = ResourceManager.Load("effects/housing_warp2");
			uiBuildGreatSuccessEffectResource = ResourceManager.Load("effects/ui_build_great_success");
		}

		public void Unload()
		{
			ResourceManager.Unload(housingWarpEffectResource);
			ResourceManager.Unload(housingWarp2EffectResource);
			ResourceManager.Unload(uiBuildGreatSuccessEffectResource);
			housingWarpEffectResource = null;
			housingWarp2EffectResource = null;
			uiBuildGreatSuccessEffectResource = null;
		}

		public IResource LoadHarvestIconEffect()
		{
			return ResourceManager.Load("effects/ui_harvest_icon");
		}

		public IResource LoadHarvestEndEffect()
		{
			return ResourceManager.Load("effects/ui_harvest_end");
		}

		public IResource LoadHarvestSuccessEffect()
		{
			return ResourceManager.Load("effects/ui_harvest_success");
		}
	}
}
