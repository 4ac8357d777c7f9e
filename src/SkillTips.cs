/*
 * Shows a skill description with a background sized to its text; data set while hidden is applied
 * on the next Show, and data set while showing is applied at once.
 */
using proto;
using UnityEngine;

public class SkillTips : DockedTips
{
    public TextMesh SkillDesc;
    public tk2dSlicedSprite Back;

    private SkillTipData _data;
    private bool _dataDirty;

    protected override void _SetData(ITipData value)
    {
        _data = value as SkillTipData;
        if (_data == null)
        {
            return;
        }

        _dataDirty = true;

        if (IsShow)
        {
            _SetShow();
        }
    }

    protected override void _SetShow()
    {
        base._SetShow();
        if (_dataDirty)
        {
            _dataDirty = true;

            SkillDesc.text = GameUtility.GetSkillDesc(_data.hero, _data.skill_config);
            // Back is the rendered text size plus 50 on each axis.
            Back.dimensions = new Vector2(SkillDesc.renderer.bounds.size.x + 50f, SkillDesc.renderer.bounds.size.y + 50f);
        }
    }
}

public class SkillTipData : ITipData
{
    public HeroInfo hero;
    public SkillLvConfigInfo skill_config;
}
