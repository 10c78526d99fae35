/*
 * Serializable difficulty levels stored as integers, from easy at 0 to very_hard at 3.
 */
using System;

[Serializable]
public enum game_stat : int
{
	easy = 0,
	normal = 1,
	hard = 2,
	very_hard = 3
}
