/*
 * Maps colour IDs to fixed RGB colours; the three-argument Color constructor gives alpha 1. It
 * also picks a theme colour for each game mode through that same lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorMaster
{
	private static readonly Dictionary<ColorId.ID, Color> COLOR_MAP = new Dictionary<ColorId.ID, Color>
	{
		{ ColorId.ID.WHITE, new Color(1.0f, 1.0f, 1.0f) },
		{ ColorId.ID.GRAY, new Color(0.5f, 0.5f, 0.5f) },
		{ ColorId.ID.BLACK, new Color(0.0f, 0.0f, 0.0f) },
		{ ColorId.ID.THEME_COLOR_ARCADE, new Color(0.85f, 0.85f, 0.85f) },
		{ ColorId.ID.THEME_COLOR_ENDLESS, new Color(0.8f, 0.8f, 0.65f) },
		{ ColorId.ID.THEME_COLOR_1P, new Color(0.5f, 0.65f, 0.78f) },
		{ ColorId.ID.THEME_COLOR_2P, new Color(1.0f, 0.8f, 0.8f) },
		{ ColorId.ID.THEME_COLOR_OTHER, new Color(0.95f, 0.95f, 0.95f) },
		{ ColorId.ID.BUTTON_TEXT, new Color(0.2f, 0.2f, 0.2f) },
		{ ColorId.ID.LEAF, new Color(0.33f, 0.52f, 0.14f) }
	};
	
	public static Color GetColor(ColorId.ID id)
	{
		// Any ID missing from the map falls back to white instead of throwing.
		if (COLOR_MAP.ContainsKey(id) == true)
		{
			return COLOR_MAP[id];
		}
		else
		{
			return COLOR_MAP[ColorId.ID.WHITE];
		}
	}
	
	public static Color GetThemeColor(GameModeId.ID mode, bool isTop)
	{
		ColorId.ID colorId;
		
		switch (mode)
		{
		case GameModeId.ID.TUTORIAL:
		// Tutorial shares the arcade theme.
		case GameModeId.ID.ARCADE:
			colorId = ColorId.ID.THEME_COLOR_ARCADE;
			break;
		case GameModeId.ID.ENDLESS:
			colorId = ColorId.ID.THEME_COLOR_ENDLESS;
			break;
		case GameModeId.ID.VS:
			// In VS mode, the top side gets the 2P colour and the other side gets the 1P colour.
			colorId = isTop ? ColorId.ID.THEME_COLOR_2P : ColorId.ID.THEME_COLOR_1P;
			break;
		default:
			colorId = ColorId.ID.THEME_COLOR_OTHER;
			break;
		}
		
		return GetColor(colorId);
	}
}
