/*
 * Finds a car theme by exact name, returning the first match in array order, or null when none
 * matches.
 */
using System;
using UnityEngine;

[Serializable]
public class CarThemer
{
	public CarTheme[] m_carThemes;

	public CarTheme GetTheme(string name)
	{
		foreach (CarTheme carTheme in m_carThemes)
		{
			if (carTheme.m_name == name)
			{
				return carTheme;
			}
		}

		return null;
	}
}
