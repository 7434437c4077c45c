/*
 * Shows the rarity, limit-break and equip-slot widgets for one job weapon inside a parent
 * transform. Each widget has a hidden flag. A setter shows real values only when data is present
 * and its flag is false; otherwise it writes an empty state (rank 0 of 0, limit break 0 of 0, null
 * slots). Setting a flag to true clears its widget at once, but setting it back to false shows
 * nothing until the matching setter runs again.
 */
using UnityEngine;
namespace Briletro
{
public class LegacyUIJobWeaponItemInfomation
{
    private LegacyUIBlackSmithLimitBreak _limitBreak;
    /// <summary>
    /// Constructed with 5, the same value SetRarity passes as the maximum rank.
    /// </summary>
    private LegacyUILimitBreakRank _rarity = new LegacyUILimitBreakRank(5);
	LegacyUIEquipSlot _equipSlot = new LegacyUIEquipSlot();

    bool _isHiddenRarity = false;
    bool _isHiddenLimitBreak = false;
	bool _isHiddenEquipSlot = false;

    public LegacyUIJobWeaponItemInfomation(RectTransform parent, LegacyUICreator uiCreator)
    {
        _rarity.CreateObjects(parent, uiCreator);
        _rarity.SetAnchor(RectTransformAnchor.BottomLeft);
        _rarity.SetPosition(50.0f, -70.0f);

        _limitBreak = new LegacyUIBlackSmithLimitBreak();
        _limitBreak.CreateObject(parent, uiCreator);
        // Starts empty at 0 of 0 until SetLimitBreak receives an item.
        _limitBreak.SetLimitBreak(0, 0);
        _limitBreak.SetPosition(130, -256);

		_equipSlot.CreateObjects(parent, uiCreator);
		_equipSlot.SetAnchor(RectTransformAnchor.BottomLeft);
		_equipSlot.SetPosition(130.0f, -70.0f);
    }

	public void Destroy()
	{
	    if (_rarity != null)
	    {
	        _rarity.Destroy();
	    }
	}

    public void SetItemData(UIJobWeaponItemData inData, MasterDatas masterDatas)
    {
        SetRarity(inData);
        SetLimitBreak(inData, masterDatas);
        SetEquipSlot(inData);
    }

    public void SetRarity(UIJobWeaponItemData inData)
    {
        if (inData != null && _isHiddenRarity == false)
        {
            _rarity.SetRareRank(inData.masterData.rareRank, 5);
        }
        else
        {
            _rarity.SetRareRank(0, 0);
        }
    }

    public void SetLimitBreak(UIJobWeaponItemData inData, MasterDatas masterDatas)
    {
        if (inData != null && _isHiddenLimitBreak == false)
        {
            // The maximum comes from the rarity table row keyed by the item's rare rank, and the
            // current value is the item's own overLimit. For example, an item of rank 3 shows its
            // overLimit out of rank 3's LimitBreakCount.
            RarityBaseData rarityBaseData = masterDatas.masterRarityBaseData.GetById(inData.masterData.rareRank);
            _limitBreak.SetLimitBreak(inData.uniqueData.overLimit, rarityBaseData.LimitBreakCount);
        }
        else
        {
            _limitBreak.SetLimitBreak(0, 0);
        }
    }

    public void SetEquipSlot(UIJobWeaponItemData inData)
	{
        if (inData != null && _isHiddenEquipSlot == false) {
			_equipSlot.UpdateSlot(inData.uniqueData.itemSlotDatas);
        } else {
			_equipSlot.UpdateSlot(null);
        }
    }

    public void SetIsHiddenRarity(bool b)
    {
        _isHiddenRarity = b;
        if (_isHiddenRarity)
        {
            _rarity.SetRareRank(0, 0);
        }
    }

    public void SetIsHiddenLimitBreak(bool b)
    {
        _isHiddenLimitBreak = b;
        if (_isHiddenLimitBreak)
        {
            _limitBreak.SetLimitBreak(0, 0);
        }
    }

	public void SetIsHiddenEquipSlot(bool b)
	{
		_isHiddenEquipSlot = b;
		if (_isHiddenEquipSlot)
		{
			_equipSlot.UpdateSlot(null);
		}
	}
}
}
