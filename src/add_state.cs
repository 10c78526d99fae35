/*
 * Serializable integer codes for what gets added to the level next, covering train, coin, shop and
 * cleaner entries.
 */
using System;

[Serializable]
public enum add_state : int
{
	add_stop_train01 = 0,
	add_stop_train02 = 1,
	add_no_coin_moving_train = 2,
	add_random_train = 3,
	add_coin_island = 4,
	add_coin_train_one = 5,
	add_coin_train = 6,
	add_coin_moving_train = 7,
	no_add = 8,
	add_shop_in = 9,
	moving_cleaner = 10,
	no_add_shop = 11
}
