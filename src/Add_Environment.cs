/*
 * Builds an endless run of level segments along +z and fills them with trains, coins, banners,
 * sale items and pickups. Start lays down three segments. Afterwards, Update culls clouds and
 * tagged items that fall behind the camera. When the oldest segment is passed, Update shifts the
 * three-slot window, builds one new segment with make_environment, then calls add_im and
 * add_cloud. make_environment walks a type-to-type chain that picks the next segment kind and
 * advances startPos, so every placement method called after it measures from the new startPos and
 * reads the already-chosen next type. add_im is a state machine over add_item, and the shopping
 * flag couples it back to make_environment to route the chain indoors and out again.
 */
using UnityEngine;

[System.Serializable]
public class Add_Environment : MonoBehaviour
{
	/// <summary>
	/// Segment prefabs chosen by make_environment from type: 0 indoor_1floor, 1 indoor_2floor, 2
	/// indoor_down, 3 indoor_mid_up, 4 indoor_sides_up, 5 mail_indoor01, 6 outdoor01, 7 outdoor02.
	/// </summary>
	public GameObject indoor_1floor;
	public GameObject indoor_2floor;
	public GameObject indoor_down;
	public GameObject indoor_mid_up;
	public GameObject indoor_sides_up;
	public GameObject flower_bed;
	public GameObject mail_indoor01;
	public GameObject outdoor01;
	public GameObject outdoor02;
	public GameObject pocketbag;
	public GameObject louisbag;
	/// <summary>
	/// Set to 0 by every segment of types 0–5. A mall segment heading outdoors leaves it at 1, and
	/// each outdoor segment that stays outdoors adds 1, so it counts consecutive outdoor-bound
	/// segments.
	/// </summary>
	public int go_shop_ok;
	public GameObject girl;
	/// <summary>
	/// While true, make_environment turns the next outdoor segment into the indoor route (type 0
	/// with doors) and keeps mall segments choosing among types 3, 4 and 5. Raised in add_im's
	/// no_add state and cleared in add_item_in_shop.
	/// </summary>
	public bool shopping;
	public GameObject cleaner;

	/// <summary>
	/// z at which the next segment will be instantiated. Start zeroes it and only z changes
	/// afterwards in this class, so the lane offsets -3.8, 0 and 3.8 added to it are absolute x
	/// values.
	/// </summary>
	public Vector3 startPos=Vector3.zero;
	/// <summary>
	/// Its z is the only reference for the culling done in Update.
	/// </summary>
	public GameObject cAmera;
	public GameObject coin;
	public GameObject shoes;
	public GameObject dollar;
	public GameObject palm;
	
	public GameObject fly_with_man;
	
	/// <summary>
	/// Sliding window of the three live segments, oldest first; Update only ever tests environ[0].
	/// </summary>
	public GameObject[] environ;
	
	public GameObject banner1;
	public GameObject banner2;
	public GameObject  mace;
	public GameObject sale;
	/// <summary>
	/// Updated in exactly the same places and ways as go_shop_ok.
	/// </summary>
	public int fly_ok;
	public bool add_train_island;
	public int move_train;
	/// <summary>
	/// Kind (0–7) of the segment the next make_environment call will build. Placement methods read
	/// it after make_environment has already advanced it, so it describes the segment that will
	/// start at startPos.
	/// </summary>
	public int type;
	/// <summary>
	/// Kind of the segment most recently built.
	/// </summary>
	public int pretype;
	public GameObject cloud;
	public GameObject doors;
	public GameObject train01;
	public GameObject train02;
	/// <summary>
	/// Number of add_cloud calls so far.
	/// </summary>
	public int coin_cloud;
	public GameObject shoping_cart;
	public Vector3[] pos;
	public int[] pre_train_type;
	public GameObject moving_train;

	/// <summary>
	/// Per-state counters for add_im, each counting segments spent in its state. add_im zeroes a
	/// state's counter when it switches into that state.
	/// </summary>
	public int add_train_island_counter;
	public bool add_train_01=true;
	public int add_train_island02_counter;
	public int add_train_island03_counter;
	public int add_coin_train_counter;
	public int add_coin_train_one_counter;
	
	public int add_coin_island_counter;
	public int add_no_coin_moving_train_counter;
	/// <summary>
	/// Current generator state of add_im; Start begins in add_stop_train01.
	/// </summary>
	public add_state add_item;

	public int add_enviro_moving_count;
	public game_stat game;

	/// <summary>
	/// Resets state and builds the first three segments. make_environment advances startPos before
	/// add_random_trains and add_cloud run, so each batch is placed around the start of the
	/// following segment. For example, the first segment sits at z 0 and its trains land within ±10
	/// of 55.6.
	/// </summary>
	public virtual void  Start()
	{
		shopping=false;
		add_item=add_state.add_stop_train01;
		add_enviro_moving_count=0;
		add_train_island=true;
		// The arrays are allocated here, replacing any contents set before Start.
		environ=new GameObject[3];
		pre_train_type=new int[3];
		pos=new Vector3[3];
		// -1 marks every slot as empty.
		for(int i=0;
		i < 3;
		i++)pre_train_type[i]=-1;
		// Type 7 makes the first segment outdoor02, and pretype is set to match before anything is
		// built.
		type=7;
		go_shop_ok=0;
		pretype=7;

		startPos=Vector3.zero;
		fly_ok=0;
		game=game_stat.easy;
		// shopping is false here, so the chain stays on outdoor types 6 and 7: segments land at z
		// 0, 55.6 and 111.2, leaving startPos.z at 166.8. add_im is not called during Start, so
		// only random trains and clouds are added.
		for(int i=0;
		i < 3;
		i++)
		{
			environ[i]=make_environment();
			add_random_trains();
			add_cloud();
			
		}
	}
	
	/// <summary>
	/// Runs every frame. It culls passed clouds and Item-tagged objects, then recycles at most one
	/// segment per frame.
	/// </summary>
	public virtual void  Update()
	{	
	
		GameObject[] clds;
		clds=GameObject.FindGameObjectsWithTag("cloud");
		int i = 0;
		// i advances alongside the foreach, so clds[i] is the same object as obj.
		foreach (GameObject obj in clds)
		{
			// A cloud is destroyed once its z plus 20 is at or below the camera z, that is, once
			// it is 20 or more units behind.
			if(!((clds[i].transform.position.z+20)>cAmera.transform.position.z))
				Destroy(clds[i]);
			i++;
		}
		GameObject[] Items;
		Items=GameObject.FindGameObjectsWithTag("Item");
		 i = 0;
		foreach (GameObject obj in Items)
		{
			// Item-tagged objects are culled on their own, independent of their segment, with a
			// 26-unit margin behind the camera.
			if(!((Items[i].transform.position.z+26)>cAmera.transform.position.z))
				Destroy(Items[i]);
		i++;		
		}
		// The oldest segment goes once the camera is 56 past its pivot, just beyond the 55.6 most
		// segments advance. For example, a segment at z 111.2 is destroyed when the camera reaches
		// 167.2.
		if(environ[0].transform.position.z+56 <= cAmera.transform.position.z)
		{
			
			Destroy(environ[0]);
			// Shift left so environ stays ordered oldest first before slot 2 is refilled.
			for(i=0;
			i < 2;
			i++)environ[i]=environ[i + 1];
			// make_environment must come before add_im and add_cloud: it advances type and
			// startPos, and those calls place content around the new startPos using that next
			// type.
			environ[2]=make_environment();
			add_im();
			add_cloud();
			
		}
		
	}
	
	/// <summary>
	/// Instantiates the prefab for the current type at startPos, picks the following type, records
	/// pretype and advances startPos.z by the segment length (22.24 for type 0, 55.6 otherwise).
	/// Without shopping, types 6 and 7 lead to 6 or 7. With shopping, they lead to 0, then to mall
	/// type 5, then to 3, 4 or 5. Types 3 and 4 lead to 1 or 2, type 1 repeats or goes to 2, and
	/// type 2 returns to 5. A type outside 0–7 matches no case and returns null without moving
	/// startPos.
	/// </summary>
	public virtual GameObject make_environment()
	{
		int i = 0;
		GameObject go = null;
		switch(type)
		{
		case 0:
			go=(GameObject)Instantiate(indoor_1floor, startPos, Quaternion.identity);
			fly_ok=0;
			go_shop_ok=0;
			type=5;
			pretype = 0;
			startPos.z=startPos.z + 22.24f;
			break;
		case 1:
			go=(GameObject)Instantiate(indoor_2floor, startPos, Quaternion.identity);
			fly_ok=0;
			go_shop_ok=0;
			// i is 0..6. The four even values give type 1 and the three odd values give type 2, a
			// 4-in-7 versus 3-in-7 split.
			i=Random.Range(0,7);
			if(i%2 == 0)type=1;else type=2;
			pretype = 1;
			startPos.z=startPos.z + 55.6f;
			
			break;
		case 2:
			go=(GameObject)Instantiate(indoor_down, startPos, Quaternion.identity);
			fly_ok=0;
			go_shop_ok=0;
			type=5;
			pretype = 2;
			startPos.z=startPos.z + 55.6f;
			
			break;
		case 3:
			go=(GameObject)Instantiate(indoor_mid_up, startPos, Quaternion.identity);
			fly_ok=0;
			go_shop_ok=0;
			// Same 4/7 to 3/7 split between types 1 and 2.
			i=Random.Range(0,7);
			if(i%2 == 0)type=1;else type=2;
			pretype = 3;
			startPos.z=startPos.z + 55.6f;
			
			break;
		case 4:
			go=(GameObject)Instantiate(indoor_sides_up, startPos, Quaternion.identity);
			fly_ok=0;
			go_shop_ok=0;
			// Same 4/7 to 3/7 split between types 1 and 2.
			i=Random.Range(0,7);
			if(i%2 == 0)type=1;else type=2;
			pretype = 4;
			startPos.z=startPos.z + 55.6f;
			
			break;
		case 5:
			go=(GameObject)Instantiate(mail_indoor01, startPos, Quaternion.identity);
			fly_ok=0;
			go_shop_ok=0;
			i=Random.Range(0,7);
			if(shopping)
			{
				// i%3 gives type 3 for i in {0,3,6}, type 4 for {1,4} and type 5 for {2,5}:
				// chances of 3/7, 2/7 and 2/7.
				if(i%3 == 0)type=3;
				else if(i%3 == 1)type=4;
				else if(i%3 == 2)type=5;
			}
			else
			{
				// Leaving the mall: doors go 27 ahead of this segment's pivot, and the two
				// counters, just reset to 0, end at 1. outdoor01 follows 4 times in 7 and
				// outdoor02 3 times in 7.
				if(i%2 == 0)
				{
					type=6;
					Instantiate(doors,startPos + new Vector3(0,0,27), Quaternion.identity);
					fly_ok=fly_ok + 1;
					go_shop_ok=go_shop_ok + 1;
				}
				else 
				{
					type=7;
					Instantiate(doors,startPos + new Vector3(0,0,27), Quaternion.identity);
					fly_ok=fly_ok + 1;
					go_shop_ok=go_shop_ok + 1;
				}	
			}
			pretype = 5;
			startPos.z=startPos.z + 55.6f;
			
			break;
		case 6:
			go=(GameObject)Instantiate(outdoor01, startPos, Quaternion.identity);
			
			i=Random.Range(0,7);
			// With shopping set, an outdoor segment hands over to type 0 and places doors 27
			// ahead. Otherwise it stays outdoors, and fly_ok and go_shop_ok grow by one, since
			// these cases never reset them.
			if(shopping == true)
			{
				type=0;
				Instantiate(doors,startPos + new Vector3(0,0,27), Quaternion.identity);
			}
			else if(i%2 == 0)
			{
				type=6;
				fly_ok=fly_ok + 1;
				go_shop_ok=go_shop_ok + 1;
			}
			else if(i%2 == 1)
			{
				type=7;
				fly_ok=fly_ok + 1;
				go_shop_ok=go_shop_ok + 1;
			}
			pretype = 6;
			startPos.z=startPos.z + 55.6f;
			break;
		case 7:
			// Same rules as type 6, built from the other outdoor prefab.
			go=(GameObject)Instantiate(outdoor02, startPos, Quaternion.identity);
			i=Random.Range(0,7);
			if(shopping == true)
			{
				type=0;
				Instantiate(doors,startPos + new Vector3(0,0,27), Quaternion.identity);
			}
			else if(i%2 == 0)
			{
				type=6;
				fly_ok=fly_ok + 1;
				go_shop_ok=go_shop_ok + 1;
			}
			else if(i%2 == 1)
			{
				type=7;
				fly_ok=fly_ok + 1;
				go_shop_ok=go_shop_ok + 1;
			}
			pretype = 7;
			
			startPos.z=startPos.z + 55.6f;
			break;
	
		}
		return go;
		
		
	}
	
	/// <summary>
	/// Places one coin run and one dollar around startPos. The run starts at a random offset from
	/// -25 to +16 (integer Random.Range excludes its upper bound) in a random lane. It sits at
	/// height 1 for ground-level types 0, 5, 6 and 7 and at height 8 for the raised types, and
	/// follows pattern 5 with 6 to 8 coins.
	/// </summary>
	public virtual void  add_items(int en_type)
	{
		int ii = 0;
		Vector3 item_pos=Vector3.zero;
		int coin_ch=Random.Range(0,2);
		Vector3 p1=Vector3.zero;
		ii=Random.Range(0,5);
		
		Vector3 pos2=Vector3.zero;
		int k=1;
		for(int i=0;
		i < k;
		i++)
		{
			pos2.z=Random.Range(-25,17) + startPos.z;
			// Random.Range(-1,2) yields -1, 0 or 1, so x is one of the lanes -3.8, 0 or 3.8.
			pos2.x=3.8f * (Random.Range(-1,2));
			switch(en_type)
			{
			case 0:
			case 5:
			case 6:
			case 7:
				pos2.y=1;
				break;
			default:
				pos2.y=8;
				break;
				
			}
			int count=0;
			count=Random.Range(6,9);
			coin_array(pos2,5,count);
		}
		item_pos.z=Random.Range(-25,17) + startPos.z;
		item_pos.x=3.8f * (Random.Range(-1,2));
		switch(en_type)
		{
		case 0:
		case 5:
		case 6:
		case 7:
			item_pos.y=1;
			
			break;
		default:
			item_pos.y=8;
			break;
			
		}
		// The dollar gets its own random lane and z, with the same height rule as the coin run.
		Instantiate(dollar,item_pos, Quaternion.identity);
		switch(en_type)
		{
		case 0:
		case 5:
		case 6:
		case 7:
			p1.z=startPos.z - 100;
			p1.x=3.8f * (Random.Range(-1,2));
			p1.y=0;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Spawns count pickups from strt in one of six layouts chosen by arrtp. Every layout spaces
	/// them along +z, and only the middle one (index count/2) may become a rarer pickup. The lane
	/// tests compare x exactly with ±3.8f, which matches because callers build lane x as 3.8f times
	/// -1, 0 or 1.
	/// </summary>
	public virtual void  coin_array(Vector3 strt,int arrtp,int count)
	{
		Vector3 pos=Vector3.zero;
		for(int num=0;
		num < count;
		num++)
		{
			switch(arrtp)
			{
			case 0:
				// Pattern 0 is a straight line with 5 units between coins; for example, 9 coins
				// from z -20 cover -20 to +20.
				pos=strt + new Vector3(0,0,5 * num);
				break;
			case 1:
				// Pattern 1 is an arc with 3 units of z per coin and height
				// 5·sin(num·π/(count-1)). With count 7, coin 3 peaks 5 above strt and coins 0 and
				// 6 sit at strt's height. The division needs count of at least 2.
				float v = 5*Mathf.Sin(num*Mathf.PI/(count-1));
				
				pos=strt + new Vector3(0,v,3 * num);
				break;
			case 2:
				// Pattern 2 moves one lane left. Coins before the middle stay in strt's lane, the
				// middle one is half a lane (1.9) over, and the rest are a full lane left. With
				// count 11, coins 0–4 stay, coin 5 is at -1.9 and coins 6–10 are at -3.8. A start
				// already in the left lane gives a straight line instead.
				if(strt.x != -3.8f)
				{
					if(num < count/2)
						pos=strt + new Vector3(0,0,5 * num);
					else if(num == count/2)
						pos=strt + new Vector3(-1.9f,0,5 * num);
					else pos=strt + new Vector3(-3.8f,0,5 * num);
				}
				else pos=strt + new Vector3(0,0,5 * num);
				break;
			case 3:
				// Pattern 3 mirrors pattern 2 to the right, falling back to a straight line when
				// strt is already in the right lane.
				if(strt.x != 3.8f)
				{
					if(num < count/2)
						pos=strt + new Vector3(0,0,5 * num);
					else if(num == count/2)
						pos=strt + new Vector3(1.9f,0,5 * num);
					else pos=strt + new Vector3(3.8f,0,5 * num);
				}
				else pos=strt + new Vector3(0,0,5 * num);
				break;
			case 4:
				// Pattern 4 detours left and comes back. Coin 0 stays in lane, coin 1 is half
				// over, coins 2 to count-3 are a full lane left, coin count-2 is half over and the
				// last is back in lane. The first two use a 4-unit z step and the rest 5, and the
				// straight fallback for a left-lane start uses 4 throughout.
				if(strt.x != -3.8f)
				{
					if(num == 0)pos=strt + new Vector3(0,0,4 * num);
					else if(num == 1)pos=strt + new Vector3(-1.9f,0,4 * num);
					else if(num > 1 && num < count - 2)
						pos=strt + new Vector3(-3.8f,0,5 * num);
					else if(num == count - 2)
						pos=strt + new Vector3(-1.9f,0,5 * num);
					else if(num == count - 1)
						pos=strt + new Vector3(0,0,5 * num);
				}
				else pos=strt + new Vector3(0,0,4 * num);
				break;
			case 5:
				// Pattern 5 is the rightward detour with 5-unit steps throughout. With count 7 and
				// strt.x 0, the x offsets are 0, 1.9, 3.8, 3.8, 3.8, 1.9, 0 at z offsets 0 to 30.
				if(strt.x != 3.8f)
				{
					if(num == 0)pos=strt + new Vector3(0,0,5 * num);
					else if(num == 1)pos=strt + new Vector3(1.9f,0,5 * num);
					else if(num > 1 && num < count - 2)
						pos=strt + new Vector3(3.8f,0,5 * num);
					else if(num == count - 2)
						pos=strt + new Vector3(1.9f,0,5 * num);
					else if(num == count - 1)
						pos=strt + new Vector3(0,0,5 * num);
				}
				else pos=strt + new Vector3(0,0,5 * num);
				break;
			}
			
			if(num == count /2)
			{
				// Every Random.Range call in these conditions is a fresh draw from 0..149, so the
				// tests do not slice one roll. The dollar wins when the first draw is below 41, or
				// when the next two land above 92 and below 110 respectively. Later options are
				// only reached after all earlier draws fail.
				if(Random.Range(0,150) < 41 || Random.Range(0,150) > 92 && Random.Range(0,150) < 110)
					Instantiate(dollar,pos, Quaternion.identity);
				else if(51 < Random.Range(0,150) && Random.Range(0,150) < 55)
					Instantiate(shoes,pos, Quaternion.identity);
				else if(71 < Random.Range(0,150) && Random.Range(0,150) < 73)
				{
					// The flying pickup is only placed below height 30. Cloud coin lines from
					// add_cloud sit at 31, so there a plain coin is used instead.
					if(pos.y < 30)Instantiate(fly_with_man,pos, Quaternion.identity);
					else Instantiate(coin,pos, Quaternion.identity);
				}
				else if(Random.Range(0,150)>111 && 113 > Random.Range(0,150))
					Instantiate(pocketbag,pos, Quaternion.identity);
				else if(Random.Range(0,150)>131 && 133 > Random.Range(0,150))
					Instantiate(louisbag,pos, Quaternion.identity);
				else Instantiate(coin,pos, Quaternion.identity);
			}
			else Instantiate(coin,pos, Quaternion.identity);
		}
		
	}
	/// <summary>
	/// Spawns two cleaners around startPos according to the next segment's type. Ground types 0, 5,
	/// 6 and 7 put them at y 0 anywhere from z -25 to +24. Raised types put them at y 7: type 1
	/// uses the full band, type 2 a band shifted back (-25..9) and types 3 and 4 one shifted
	/// forward (-10..24).
	/// </summary>
	public virtual void  add_cleaner()
	{
		int count=0;
		count=2;
		for(int i=0;
		i < count;
		i++)
		{
			int n=0;
			float pos_x=0;
			float pos_z=0;
			float pos_y=0;
			// n is -1, 0, 1 or 2. -1 matches no case and leaves pos_x at 0, so the centre lane is
			// chosen twice as often as either side.
			n=Random.Range(-1,3);
			switch(n)
			{
			case 0:
				pos_x=0;
				break;
			case 1:
				pos_x=3.8f;
				break;
			case 2:
				pos_x=-3.8f;
				break;
			}
			if(type == 0 || type == 5 || type == 6 || type == 7)
			{
				
				pos_z=Random.Range(-25,25);
				pos_z=startPos.z + pos_z;
				pos_y=0;
			}
			else
			{
				if(type == 1)
				{
					pos_z=Random.Range(-25,25);
					pos_z=startPos.z + pos_z;
				}
				else if(type == 2)
				{
					pos_z=Random.Range(-25,10);
					pos_z=startPos.z + pos_z;
				}
				else if(type == 3 || type == 4)
				{
					pos_z=Random.Range(-10,25);
					pos_z=startPos.z + pos_z;
				}
				pos_y=7;
				
			}
			Instantiate(cleaner,new Vector3(pos_x,pos_y,pos_z), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Places a cloud 25 ahead of startPos at height 20, plus a straight line of 10 coins at height
	/// 31 in a random lane. The coins run from startPos.z to startPos.z+45.
	/// </summary>
	public virtual void  add_cloud()
	{
		Vector3 pos=Vector3.zero;
		pos=startPos;
		pos.y=20;
		pos.z=startPos.z + 25;
		Instantiate(cloud,pos, Quaternion.identity);
		coin_array(new Vector3(3.8f * (Random.Range(-1,2)),31,pos.z - 25),0,10);
		coin_cloud=coin_cloud + 1;
	}
	
	/// <summary>
	/// Fills one to three distinct lanes around startPos with banners, carts or sale items, each
	/// with a coin run. Where a run starts depends on the object's z relative to startPos. Raised
	/// types 1–4 place each object at y 7 and repeat side-lane ones at ground level. Types 0 and 5
	/// and the outdoor types place only at ground level, and outdoor types use the sale prefab
	/// where the others use a cart.
	/// </summary>
	public virtual void  add_banners(Vector3 base_pos)
	{
		Vector3[] pos=null;
		pos=new Vector3[3];
		// Three different lanes: pos[0] is random, pos[1] is redrawn until it differs, and pos[2]
		// steps around the lane cycle until it matches neither.
		pos[0].x=Random.Range(-1,2) * 3.8f;
		while(true)
		{
			pos[1].x=Random.Range(-1,2) * 3.8f;
			if(pos[0].x != pos[1].x)break;
		}
		pos[2].x=0;
		while(true)
		{
				// ((x/3.8+2)%3-1)*3.8 maps 0 to 3.8, 3.8 to -3.8 and -3.8 to 0. pos[2] starts at
				// 0, so its first candidate is 3.8, and with only two lanes taken a free one is
				// found within three steps.
				pos[2].x=((pos[2].x / 3.8f + 2)%3-1) * 3.8f;
			if(pos[2].x != pos[1].x && pos[2].x != pos[0].x)
			{
				break;
			}
		}
		int kind=Random.Range(-1,2);
		// One to three objects, so i stays within pos's three slots.
		int count=Random.Range(1,4);
		for(int i=0;
		i < count;
		i++)
		{
			// m picks the object: 0 a banner, 1 a cart (or sale), -1 nothing, with coins only.
			int m=Random.Range(-1,2);
			if(type == 1)
			{
				pos[i].z=Random.Range(-20,20) + startPos.z;
				pos[i].y=7;
				if(m == 0)Instantiate(banner2,pos[i], Quaternion.identity);
				if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
				// For type 1 the z offset is -20..19. Offsets of +12 or more get a run ending
				// before the object (state 1), and offsets from -12 to +11 get a run starting at
				// it (state -1). Only offsets below -12 reach the m-dependent choice: a centred
				// run, an extra add_sale, or a 5–7 coin line or arc starting 15 before the object.
				if(pos[i].z < startPos.z + 12)
				{
					if(pos[i].z < startPos.z-12 || pos[i].z > startPos.z+12)
					{
						if(m == 0)coin_array_banner(pos[i],0);
						else if(m == 1)add_sale(pos[i]);
						else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
					}
					else coin_array_banner(pos[i],-1);
				}
				else coin_array_banner(pos[i],1);
				// Side-lane objects are repeated at ground level beneath the upper one, with their
				// own coin runs; centre-lane objects are not.
				pos[i].y=0;
				if(pos[i].x != 0)
				{
					if(m == 0)Instantiate(banner2,pos[i], Quaternion.identity);
					if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
					if(pos[i].z < startPos.z + 12)
					{
						if(pos[i].z < startPos.z-12 || pos[i].z > startPos.z+12)
						{
							if(m == 0)coin_array_banner(pos[i],0);
							else if(m == 1)add_sale(pos[i]);
							else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
						}
						else coin_array_banner(pos[i],-1);
					}
					else coin_array_banner(pos[i],1);
				}
				
			}
			else if(type == 2)
			{
				// Type 2 draws offsets -20..4 and cuts at -10. Below -12 gets the m-dependent
				// extras, -12 and -11 get a run starting at the object, and -10 or more gets a run
				// ending before it.
				pos[i].z=Random.Range(-20,5) + startPos.z;
				pos[i].y=7;
				if(m == 0)Instantiate(banner2,pos[i], Quaternion.identity);
				if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
				if(pos[i].z < startPos.z - 10)
				{
					if(pos[i].z < startPos.z-12 || pos[i].z > startPos.z-10)
					{
						if(m == 0)coin_array_banner(pos[i],0);
						else if(m == 1)add_sale(pos[i]);
						else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
					}
					else coin_array_banner(pos[i],-1);
				}
				else coin_array_banner(pos[i],1);
				pos[i].y=0;
				if(pos[i].x != 0)
				{
					if(m == 0)Instantiate(banner2,pos[i], Quaternion.identity);
					if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
					if(pos[i].z < startPos.z - 10)
					{
						if(pos[i].z < startPos.z-12 || pos[i].z > startPos.z-10)
						{
							if(m == 0)coin_array_banner(pos[i],0);
							else if(m == 1)add_sale(pos[i]);
							else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
						}
						else coin_array_banner(pos[i],-1);
					}
					else coin_array_banner(pos[i],1);
				}
			}
			else if(type == 3 || type == 4)
			{
				// Types 3 and 4 draw offsets -5..19. Below +10 gets the m-dependent extras, +10
				// and +11 a run starting at the object, and +12 or more a run ending before it.
				pos[i].z=Random.Range(-5,20) + startPos.z;
				pos[i].y=7;
				if(m == 0)Instantiate(banner2,pos[i], Quaternion.identity);
				if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
				if(pos[i].z < startPos.z + 12)
				{
					if(pos[i].z < startPos.z + 10 || pos[i].z > startPos.z+12)
					{
						if(m == 0)coin_array_banner(pos[i],0);
						else if(m == 1)add_sale(pos[i]);
						else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
					}
					else coin_array_banner(pos[i],-1);
				}
				else coin_array_banner(pos[i],1);
				pos[i].y=0;
				if(pos[i].x != 0)
				{
					if(m == 0)Instantiate(banner2,pos[i], Quaternion.identity);
					if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
					if(pos[i].z < startPos.z + 12)
					{
						if(pos[i].z < startPos.z + 10 || pos[i].z > startPos.z+12)
						{
							if(m == 0)coin_array_banner(pos[i],0);
							else if(m == 1)add_sale(pos[i]);
							else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
						}
						else coin_array_banner(pos[i],-1);
					}
					else coin_array_banner(pos[i],1);
				}
			}
			else if(type == 0 || type == 5)
			{
				// Ground-only branch for types 0 and 5: n of 0 gives banner2, while -1 or 1 gives
				// banner1. With offsets -5..19 the below -12 test never holds, so every object
				// gets coin_array_banner with -1 or 1.
				int n=0;
				n=Random.Range(-1,2);
				pos[i].z=Random.Range(-5,20) + startPos.z;
				pos[i].y=0;
				print ("add_banner");
				if(m==0)
				{
					if(n == 0) Instantiate(banner2,pos[i], Quaternion.identity);
					else Instantiate(banner1,pos[i], Quaternion.identity);
				} 
				if(m == 1)Instantiate(shoping_cart,pos[i], Quaternion.identity);
				if(pos[i].z < startPos.z + 12)
				{
					if(pos[i].z < startPos.z-12 || pos[i].z > startPos.z+12)
					{
						if(m == 0)coin_array_banner(pos[i],0);
						else if(m == 1)add_sale(pos[i]);
						else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
					}
					else coin_array_banner(pos[i],-1);
				}
				else coin_array_banner(pos[i],1);
			}
			else 
			{
				// The remaining types (6 and 7) follow the previous branch, except that m of 1
				// places the sale prefab.
				int n=0;
				n=Random.Range(-1,2);
				pos[i].z=Random.Range(-5,20) + startPos.z;
				pos[i].y=0;
				print ("add_banner");
				if(m==0)
				{
					if(n == 0) Instantiate(banner2,pos[i], Quaternion.identity);
					else Instantiate(banner1,pos[i], Quaternion.identity);
				} 
				if(m == 1)Instantiate(sale,pos[i], Quaternion.identity);
				if(pos[i].z < startPos.z + 12)
				{
					if(pos[i].z < startPos.z-12 || pos[i].z > startPos.z+12)
					{
						if(m == 0)coin_array_banner(pos[i],0);
						else if(m == 1)add_sale(pos[i]);
						else coin_array(pos[i] - new Vector3(0,0,15),Random.Range(0,2),Random.Range(5,8));
					}
					else coin_array_banner(pos[i],-1);
				}
				else coin_array_banner(pos[i],1);
			}
		}
		
	}
	/// <summary>
	/// Lays a straight run of 5 or 6 coins in pos's lane at pos's height. State -1 starts the run
	/// at pos. State 0 starts it 2.5·count back so it straddles pos (count 6 covers -15 to +10).
	/// Any other value starts it 5·count back so it ends one step before pos (count 6 covers -30 to
	/// -5).
	/// </summary>
	public virtual void  coin_array_banner(Vector3 pos,int coin_state)
	{
		int count=Random.Range(5,7);
		Vector3 pos1=new Vector3();
		if(coin_state == -1)pos1=pos;
		else if(coin_state == 0)
		{
			pos1=pos;
			pos1.z=pos.z - 2.5f * count;
		}
		else 
		{
			pos1=pos;
			pos1.z=pos.z - 5 * count;
		}
		coin_array(pos1,0,count);
	}
	
	/// <summary>
	/// Content for the add_stop_train01 state, chosen by add_train_island_counter; values above 3
	/// add nothing. n1 is a coin flip over 0..9. Case 0 is a coin detour past a possible side
	/// train, cases 1 and 3 put trains in both side lanes with a centre extra, and case 2 puts a
	/// train in the centre with side extras.
	/// </summary>
	public virtual void  add_trains()
	{
		int n1=0,n2=0;
		n1=Random.Range(0,10) % 2;
		switch(add_train_island_counter)
		{
		case 0:
			if(n1 == 0)
			{
				// m is -1, 0 or 1, so the right-lane train appears one time in three. The
				// pattern-4 coins always swerve into the left lane and back because startPos.x is
				// 0.
				int m=Random.Range(-1,2);
				if(m == 0)Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
				coin_array(startPos,4,7);
			}
			else
			{
				int m=Random.Range(-1,2);
				if(m == 0)Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
				coin_array(startPos,5,7);
			}
			break;
		case 2:
			Instantiate(train01,startPos + new Vector3(0,0,Random.Range(-5,5)), Quaternion.identity);
			// Random.Range(0,23)%3 gives 0 or 1 eight times each and 2 seven times.
			n2=Random.Range(0,23)%3;
			if(n2 == 0)
			{
				if(n1 == 0)
				{
					int m=Random.Range(-1,2);
					if(m == 0)Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					// Eleven coins starting 56 back, inside the previous segment, switch from the
					// centre to the lane away from the possible right-lane train.
					coin_array(startPos + new Vector3(0,0,-56),2,11);
				}
				else
				{
					int m=Random.Range(-1,2);
					if(m == 0)Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					coin_array(startPos + new Vector3(0,0,-56),3,11);
				}
			}
			else if(n2 == 1)
			{
				add_sale(startPos + new Vector3(3.8f,0,Random.Range(-5,5)));
				add_sale(startPos + new Vector3(-3.8f,0,Random.Range(-5,5)));
			}
			else if(n2 == 2)
			{
				int count=Random.Range(6,8);
				
				Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
				// k is -1..2, so each banner's coin run appears one time in four. The run starts
				// (count-1)*2.5 ahead of startPos, for example 15 for count 7.
				int k=Random.Range(-1,3);
				if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
				Instantiate(banner2,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
				k=Random.Range(-1,3);
				if(k == 0)coin_array(startPos + new Vector3(-3.8f,0,(count - 1) * 2.5f),0,count);
			}
			break;
		case 1:
			Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
			Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
			n2=Random.Range(0,23)%3;
			if(n2 == 0)
			{
				// Centre run of 6 coins from -20 to +5, between the two side trains.
				coin_array(startPos + new Vector3(0,0,-20),0,6);
			}
			else if(n2 == 1)
			{
				add_sale(startPos + new Vector3(0,0,Random.Range(-20,-10)));
			}
			else if(n2 == 2)
			{
				int count=Random.Range(6,8);
				Instantiate(banner1,startPos + new Vector3(0,0,Random.Range(-20,-10)), Quaternion.identity);
				int k=Random.Range(-1,3);
				if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
			}
			break;
		case 3:
			Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
			Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
			n2=Random.Range(0,23)%3;
			if(n2 == 0)
			{
				coin_array(startPos + new Vector3(0,0,-20),0,6);
			}
			else if(n2 == 1)
			{
				add_sale(startPos + new Vector3(0,0,Random.Range(-20,-10)));
			}
			else if(n2 == 2)
			{
				int count=Random.Range(6,8);
				Instantiate(banner1,startPos + new Vector3(0,0,Random.Range(-20,-10)), Quaternion.identity);
				int k=Random.Range(-1,3);
				if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
			}
			break;
		}
	}
	/// <summary>
	/// Content for add_stop_train02, keyed by add_train_island02_counter. Cases 0 and 2 share one
	/// layout, a centre train plus a side mix, and n2 of 2 adds nothing beyond that train. Case 1
	/// is the two-side-train layout from add_trains.
	/// </summary>
	public virtual void  add_trains02()
	{
		int n2=0;
		switch(add_train_island02_counter)
		{
		case 0:
			Instantiate(train01,startPos + new Vector3(0,0,Random.Range(-5,5)), Quaternion.identity);
			n2=Random.Range(0,23)%3;
			if(n2 == 0)
			{
				
				// Each else-if draws a new number, so the options are uneven: the first wins 4
				// times in 10, the second 0.6·0.3 = 18%, and the final else takes the remaining
				// 42%.
				if(Random.Range(0,10) % 3 == 0)
				{
					add_sale(startPos + new Vector3(3.8f,0,Random.Range(-5,5)));
					add_sale(startPos + new Vector3(-3.8f,0,Random.Range(-5,5)));
				}
				else if(Random.Range(0,10) % 3 == 1)
				{
					add_sale(startPos + new Vector3(3.8f,0,Random.Range(-5,5)));
					Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
				else 
				{
					add_sale(startPos + new Vector3(-3.8f,0,Random.Range(-5,5)));
					Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
			}
			else if(n2 == 1)
			{
				int count=Random.Range(6,8);
				if(Random.Range(0,10) % 3 == 0)
				{
					Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					int k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
					Instantiate(banner2,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(-3.8f,0,(count - 1) * 2.5f),0,count);
				}
				else if(Random.Range(0,10) % 3 == 1)
				{
					Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					int k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
					Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
				else 
				{
					Instantiate(banner1,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					int k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(-3.8f,0,(count - 1) * 2.5f),0,count);
					Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
			}
			break;
		case 1:
			Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
			Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
			n2=Random.Range(0,23)%3;
			if(n2 == 0)
			{
				coin_array(startPos + new Vector3(0,0,-20),0,6);
			}
			else if(n2 == 1)
			{
				add_sale(startPos + new Vector3(0,0,Random.Range(-20,-10)));
			}
			else if(n2 == 2)
			{
				int count=Random.Range(6,8);
				Instantiate(banner1,startPos + new Vector3(0,0,Random.Range(-20,-10)), Quaternion.identity);
				int k=Random.Range(-1,3);
				if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
			}
			break;
		case 2:
			
			Instantiate(train01,startPos + new Vector3(0,0,Random.Range(-5,5)), Quaternion.identity);
			n2=Random.Range(0,23)%3;
			if(n2 == 0)
			{
				if(Random.Range(0,10) % 3 == 0)
				{
					add_sale(startPos + new Vector3(3.8f,0,Random.Range(-5,5)));
					add_sale(startPos + new Vector3(-3.8f,0,Random.Range(-5,5)));
				}
				else if(Random.Range(0,10) % 3 == 1)
				{
					add_sale(startPos + new Vector3(3.8f,0,Random.Range(-5,5)));
					Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
				else 
				{
					add_sale(startPos + new Vector3(-3.8f,0,Random.Range(-5,5)));
					Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
			}
			else if(n2 == 1)
			{
				int count=Random.Range(6,8);
				if(Random.Range(0,10) % 3 == 0)
				{
					Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					int k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
					Instantiate(banner2,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(-3.8f,0,(count - 1) * 2.5f),0,count);
				}
				else if(Random.Range(0,10) % 3 == 1)
				{
					Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					int k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(3.8f,0,(count - 1) * 2.5f),0,count);
					Instantiate(train01,startPos + new Vector3(-3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
				else 
				{
					Instantiate(banner1,startPos + new Vector3(-3.8f,0,Random.Range(-5,5)), Quaternion.identity);
					int k=Random.Range(-1,3);
					if(k == 0)coin_array(startPos + new Vector3(-3.8f,0,(count - 1) * 2.5f),0,count);
					Instantiate(train01,startPos + new Vector3(3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Builds a long run in one lane. location is compared exactly with -3.8, 3.8 and 0, as
	/// produced by add_im. train02 objects block all three lanes near startPos (the centre one may
	/// be train01). Then train01 objects stand in the chosen lane at 44, 94, 148 and 202, each with
	/// a 7-coin arc at height 5 starting 34 to 38 before it and, one time in three, a 5-coin line
	/// starting 10 before it.
	/// </summary>
	public virtual void  add_on_coin_train(float location)
	{
		if(location == -3.8f)
		{
			Instantiate(train02,startPos + new Vector3(-3.8f,0,Random.Range(-10,-5)), Quaternion.identity);
			// Random.Range(-1,2) != 0 holds two times in three, choosing train02 for the centre.
			if(Random.Range(-1,2) != 0)Instantiate(train02,startPos + new Vector3(0,0,Random.Range(0,10)), Quaternion.identity);
			else Instantiate(train01,startPos + new Vector3(0,0,Random.Range(0,10)), Quaternion.identity);
			Instantiate(train02,startPos + new Vector3(3.8f,0,Random.Range(-10,-5)), Quaternion.identity);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(-3.8f,5,34),0,5);
			Instantiate(train01,startPos + new Vector3(-3.8f,0,44), Quaternion.identity);
			coin_array(startPos + new Vector3(-3.8f,5,8),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(-3.8f,5,84),0,5);
			Instantiate(train01,startPos + new Vector3(-3.8f,0,94), Quaternion.identity);
			coin_array(startPos + new Vector3(-3.8f,5,60),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(-3.8f,5,138),0,5);
			
			Instantiate(train01,startPos + new Vector3(-3.8f,0,148), Quaternion.identity);
			coin_array(startPos + new Vector3(-3.8f,5,112),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(-3.8f,5,192),0,5);
			
			Instantiate(train01,startPos + new Vector3(-3.8f,0,202), Quaternion.identity);
			coin_array(startPos + new Vector3(-3.8f,5,164),1,7);
		}
		else if(location == 3.8f)
		{
			Instantiate(train02,startPos + new Vector3(-3.8f,0,Random.Range(-10,-5)), Quaternion.identity);
			if(Random.Range(-1,2) != 0)Instantiate(train02,startPos + new Vector3(0,0,Random.Range(0,10)), Quaternion.identity);
			else Instantiate(train01,startPos + new Vector3(0,0,Random.Range(0,10)), Quaternion.identity);
			Instantiate(train02,startPos + new Vector3(3.8f,0,Random.Range(-10,-5)), Quaternion.identity);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(3.8f,5,34),0,5);
			Instantiate(train01,startPos + new Vector3(3.8f,0,44), Quaternion.identity);
			coin_array(startPos + new Vector3(3.8f,5,8),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(3.8f,5,84),0,5);
			Instantiate(train01,startPos + new Vector3(3.8f,0,94), Quaternion.identity);
			coin_array(startPos + new Vector3(3.8f,5,60),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(3.8f,5,138),0,5);
			
			Instantiate(train01,startPos + new Vector3(3.8f,0,148), Quaternion.identity);
			coin_array(startPos + new Vector3(3.8f,5,112),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(3.8f,5,192),0,5);
			Instantiate(train01,startPos + new Vector3(3.8f,0,202), Quaternion.identity);
			coin_array(startPos + new Vector3(3.8f,5,164),1,7);
		}
		else if(location == 0)
		{
			// For the centre lane, the side trains move forward and the centre one back, reversing
			// the stagger of the side-lane cases.
			Instantiate(train02,startPos + new Vector3(-3.8f,0,Random.Range(0,10)), Quaternion.identity);
			if(Random.Range(-1,2) != 0)Instantiate(train02,startPos + new Vector3(0,0,Random.Range(-10,-5)), Quaternion.identity);
			else Instantiate(train01,startPos + new Vector3(0,0,Random.Range(-10,-5)), Quaternion.identity);
			Instantiate(train02,startPos + new Vector3(3.8f,0,Random.Range(0,10)), Quaternion.identity);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(0,5,34),0,5);
			Instantiate(train01,startPos + new Vector3(0,0,44), Quaternion.identity);
			coin_array(startPos + new Vector3(0,5,8),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(0,5,84),0,5);
			Instantiate(train01,startPos + new Vector3(0,0,94), Quaternion.identity);
			coin_array(startPos + new Vector3(0,5,60),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(0,5,138),0,5);
			
			Instantiate(train01,startPos + new Vector3(0,0,148), Quaternion.identity);
			coin_array(startPos + new Vector3(0,5,112),1,7);
			if(Random.Range(0,3) == 0)coin_array(startPos + new Vector3(0,5,192),0,5);
			
			Instantiate(train01,startPos + new Vector3(0,0,202), Quaternion.identity);
			coin_array(startPos + new Vector3(0,5,164),1,7);
		}
	}
	/// <summary>
	/// Lays a three-lane grid: train02 across all lanes at startPos, then train01 rows at 40, 80
	/// and 120. Coins at height 5 start 15 before each row, either straight runs of 6 or 10-coin
	/// arcs spanning 27. With bug true, more trains follow at 160, 190 and 240, with an arc between
	/// the last two.
	/// </summary>
	public virtual void  on_coin_train(bool bug)
	{
		Instantiate(train02,startPos + new Vector3(-3.8f,0,0), Quaternion.identity);
		coin_array(startPos + new Vector3(-3.8f,5,-15),0,6);
		Instantiate(train02,startPos + new Vector3(3.8f,0,0), Quaternion.identity);
		coin_array(startPos + new Vector3(3.8f,5,-15),0,6);
		Instantiate(train02,startPos + new Vector3(0,0,0), Quaternion.identity);
		coin_array(startPos + new Vector3(0,5,-15),0,6);
		Instantiate(train01,startPos + new Vector3(-3.8f,0,40), Quaternion.identity);
		coin_array(startPos + new Vector3(-3.8f,5,25),0,6);
		Instantiate(train01,startPos + new Vector3(3.8f,0,40), Quaternion.identity);
		coin_array(startPos + new Vector3(3.8f,5,25),0,6);
		Instantiate(train01,startPos + new Vector3(0,0,40), Quaternion.identity);
		coin_array(startPos + new Vector3(0,5,25),1,10);
		Instantiate(train01,startPos + new Vector3(-3.8f,0,80), Quaternion.identity);
		coin_array(startPos + new Vector3(-3.8f,5,65),0,6);
		Instantiate(train01,startPos + new Vector3(3.8f,0,80), Quaternion.identity);
		coin_array(startPos + new Vector3(3.8f,5,65),0,6);
		Instantiate(train01,startPos + new Vector3(0,0,80), Quaternion.identity);
		coin_array(startPos + new Vector3(0,5,65),0,6);
		Instantiate(train01,startPos + new Vector3(-3.8f,0,120), Quaternion.identity);
		coin_array(startPos + new Vector3(-3.8f,5,105),1,10);
		
		Instantiate(train01,startPos + new Vector3(3.8f,0,120), Quaternion.identity);
		coin_array(startPos + new Vector3(3.8f,5,105),1,10); 
		Instantiate(train01,startPos + new Vector3(0,0,120), Quaternion.identity);
		coin_array(startPos + new Vector3(0,5,105),1,10);
		if(bug)
		{
			Instantiate(train01,startPos + new Vector3(-3.8f,0,160), Quaternion.identity);
			coin_array(startPos + new Vector3(-3.8f,5,145),0,6);
			Instantiate(train01,startPos + new Vector3(3.8f,0,160), Quaternion.identity);
			coin_array(startPos + new Vector3(3.8f,5,145),0,6);
			Instantiate(train01,startPos + new Vector3(0,0,190), Quaternion.identity);
			Instantiate(train01,startPos + new Vector3(0,0,240), Quaternion.identity);
			coin_array(startPos + new Vector3(0,5,207),1,7);
		}
	}
	
	/// <summary>
	/// Places one object at base_pos and sometimes a 7-coin arc starting 9 before it. count and m
	/// come from Random.Range(-1,10)%2, where C# keeps the dividend's sign, so -1 gives -1. Zero
	/// therefore comes from 0, 2, 4, 6 and 8, five draws in eleven. Outdoor next types 6 and 7 get
	/// the sale prefab when m is 0 and a flower bed otherwise; other types get a shopping cart.
	/// </summary>
	public virtual void  add_sale(Vector3 base_pos)
	{
		int count=Random.Range(-1,10)%2;
		int m=Random.Range(-1,10)%2;
		if(count == 0)
			coin_array(new Vector3(base_pos.x,base_pos.y,base_pos.z - 9),1,7);
		if(type == 6 || type == 7)
		{
			if(m == 0)Instantiate(sale,base_pos, Quaternion.identity);
			else Instantiate(flower_bed,base_pos, Quaternion.identity);
		}
		else Instantiate(shoping_cart,base_pos, Quaternion.identity);
		
	}
	/// <summary>
	/// Picks different lanes for pos1 and pos2 and makes pos the third lane. pos1 and pos2 get z
	/// within ±10 of startPos, while pos keeps startPos.z. A train (train01 or train02, even odds)
	/// always goes at pos1. Half the time a second train follows at pos2 plus one extra in the
	/// third lane. Otherwise decorations go on pos2 and pos, with a guaranteed 6-coin line in the
	/// third lane.
	/// </summary>
	public virtual void  add_random_trains()
	{
		Vector3 pos1=new Vector3();
		
		Vector3 pos2=Vector3.zero;
		Vector3 pos=startPos;
		pos1.x=Random.Range(-1,2) * 3.8f;
		while(true) 
		{
			pos2.x=Random.Range(-1,2) * 3.8f;
			if(pos1.x != pos2.x)
				break; 
		}
		pos1.y=0;
		pos2.y=0;
		pos1.z=Random.Range(-10,10) + startPos.z;
		pos2.z=Random.Range(-10,10) + startPos.z; 
		while(pos1.x == pos.x || pos2.x == pos.x)pos.x=((pos.x / 3.8f + 2)%3-1) * 3.8f;
		if(Random.Range(0,30)%2 == 0)
			Instantiate(train01,pos1, Quaternion.identity);
		else Instantiate(train02,pos1, Quaternion.identity);
		
		Vector3 pos3=new Vector3();
		// Random.Range(0,15)%2 == 1 holds for 7 of 15 draws. The 7 coins sit at height 5.5 from 12
		// before the train, spanning 30.
		if(Random.Range(0,15)%2 == 1)
		{
			pos3.x=pos1.x;
			pos3.y=5.5f;
			pos3.z=pos1.z - 12;
			coin_array(pos3,0,7);
		}
		if(Random.Range(0,10)%2 == 0)
		{
			if(Random.Range(0,30)%2 == 0)
				Instantiate(train01,pos2, Quaternion.identity);
			else Instantiate(train02,pos2, Quaternion.identity);
			if(Random.Range(0,15)%2 == 1)
			{
				pos3.x=pos2.x;
				pos3.y=5.5f;
				pos3.z=pos2.z - 12;
				coin_array(pos3,0,7);
			}
			
			// Redrawn per test: the banner wins 3 in 10, the sale 0.7·0.3 = 21%, the coins
			// 0.49·0.2 ≈ 10%, and the rest add nothing.
			if(Random.Range(0,10)%4 == 0)
				Instantiate(banner1,new Vector3(pos.x,pos.y,pos.z + Random.Range(-20,20)), Quaternion.identity);
			else if(Random.Range(0,10)%4 == 1)
				add_sale(new Vector3(pos.x,pos.y,pos.z + Random.Range(-10,10)));
			else if(Random.Range(0,10)%4 == 2)
				coin_array(new Vector3(pos.x,pos.y,pos.z - 15),0,6);
		}
		else
		{
			// %3 over 0..9 gives 0 four times and 1 or 2 three times each, drawn afresh for each
			// test.
			if(Random.Range(0,10)%3 == 0)
			{
				Instantiate(banner2,new Vector3(pos2.x,pos2.y,pos2.z + Random.Range(-15,15)), Quaternion.identity);
				Instantiate(banner1,new Vector3(pos.x,pos.y,pos.z + Random.Range(-15,15)), Quaternion.identity);
			}
			else if(Random.Range(0,10)%3 == 1)
			{
				add_sale(new Vector3(pos2.x,pos2.y,pos2.z + Random.Range(-10,10)));
				add_sale(new Vector3(pos.x,pos.y,pos.z + Random.Range(-10,10)));
			}
			else if(Random.Range(0,10)%3 == 2)
				coin_array(new Vector3(pos2.x,pos2.y,pos2.z - 15),0,6);
			coin_array(new Vector3(pos.x,pos.y,pos.z - 15),0,6);
		}
	}
	/// <summary>
	/// Content for add_coin_island: three ground-level 9-coin lanes from -20 to +20. A roll n1 over
	/// 0..29 mod 5 then takes each value 6 times: 0 adds arcs at 47, 1 adds a sale per lane at 56,
	/// 2 adds banners at 56 with runs from 36 to 76, and 3 or 4 add nothing more.
	/// </summary>
	public virtual void  add_coins()
	{
		coin_array(startPos + new Vector3(-3.8f,0,-20),0,9);
		coin_array(startPos + new Vector3(3.8f,0,-20),0,9);
		coin_array(startPos + new Vector3(0,0,-20),0,9);
		int n1=Random.Range(0,30) % 5;
		if(n1 == 0)
		{
			coin_array(startPos + new Vector3(-3.8f,0,47),1,7);
			coin_array(startPos + new Vector3(3.8f,0,47),1,7);
			coin_array(startPos + new Vector3(0,0,47),1,7);
			
		}
		else if(n1 == 1)
		{
			
			add_sale(startPos + new Vector3(-3.8f,0,56));
			add_sale(startPos + new Vector3(3.8f,0,56));
			add_sale(startPos + new Vector3(0,0,56));
		}
		else if(n1 == 2)
		{
			Instantiate(banner1,startPos + new Vector3(-3.8f,0,56), Quaternion.identity);
			Instantiate(banner1,startPos + new Vector3(3.8f,0,56), Quaternion.identity);
			Instantiate(banner2,startPos + new Vector3(0,0,56), Quaternion.identity);
			coin_array(startPos + new Vector3(-3.8f,0,36),0,9);
			coin_array(startPos + new Vector3(3.8f,0,36),0,9);
			coin_array(startPos + new Vector3(0,0,36),0,9);
		}
	}
	/// <summary>
	/// Places six moving_train objects far ahead: the first in the centre at +100, and the k-th
	/// after it at 100 + k·(45..59) in a random lane, for k from 1 to 5. Each gets an 8-coin run
	/// (35 long) in its lane starting at 15, 65, 115, 165, 215 and 265. The coin spacing is fixed
	/// at 50 per step, independent of the random train spacing.
	/// </summary>
	public virtual void  add_moving_trains_island()
	{
		float pos=0;
		Instantiate(this.moving_train,startPos + new Vector3(0,0,100), Quaternion.identity);
		coin_array(startPos + new Vector3(0,0,15),0,8);
		pos=Random.Range(-1,2) * 3.8f;
		Instantiate(this.moving_train,startPos + new Vector3(pos,0,100 + Random.Range(45,60)), Quaternion.identity);
		coin_array(startPos + new Vector3(pos,0,65),0,8);
		pos=Random.Range(-1,2) * 3.8f;
		Instantiate(this.moving_train,startPos + new Vector3(pos,0,100 + 2 * Random.Range(45,60)), Quaternion.identity);
		coin_array(startPos + new Vector3(pos,0,115),0,8);
		pos=Random.Range(-1,2) * 3.8f;
		Instantiate(this.moving_train,startPos + new Vector3(pos,0,100 + 3 * Random.Range(45,60)), Quaternion.identity);
		coin_array(startPos + new Vector3(pos,0,165),0,8);
		pos=Random.Range(-1,2) * 3.8f;
		Instantiate(this.moving_train,startPos + new Vector3(pos,0,100 + 4 * Random.Range(45,60)), Quaternion.identity);
		coin_array(startPos + new Vector3(pos,0,215),0,8);
		pos=Random.Range(-1,2) * 3.8f;
		Instantiate(this.moving_train,startPos + new Vector3(pos,0,100 + 5 * Random.Range(45,60)), Quaternion.identity);
		coin_array(startPos + new Vector3(pos,0,265),0,8);
	}
	/// <summary>
	/// Called once per recycled segment, after make_environment. States spawn either on their first
	/// segment (counter 0) or on every segment, and after a minimum stay they roll for a next
	/// state, zeroing its counter. Each else-if in a roll draws a new number, so a roll can match
	/// nothing and keep the state for another segment.
	/// </summary>
	public virtual void  add_im()
	{
		switch(add_item)
		{
		case add_state.add_stop_train01:
			add_trains();
			// The check first passes at counter 3, so all four add_trains layouts have run in
			// order. If the roll keeps the state, later calls reach add_trains with counters above
			// 3, which add nothing.
			if(add_train_island_counter > 2)
			{
				if(Random.Range(0,13) % 4 == 0)
				{
					add_item=add_state.add_stop_train02;
					add_train_island02_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 1)
				{
					add_item=add_state.add_coin_train_one;
					add_coin_train_one_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 2)
				{
					add_item=add_state.no_add;
				}
				else if(Random.Range(0,13) % 4 == 3)
				{
					add_item=add_state.add_random_train;
				}
			}
			add_train_island_counter=add_train_island_counter + 1;
			break;
		case add_state.add_stop_train02:
			add_trains02();
			// add_trains02 has run with counters 0, 1 and 2 by the first roll, so each of its
			// layouts appears before leaving.
			if(add_train_island02_counter > 1)
			{
				if(Random.Range(0,13) % 4 == 1)
				{
					add_item=add_state.add_no_coin_moving_train;
					add_no_coin_moving_train_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 2)
				{
					add_item=add_state.add_coin_train_one;
					add_coin_train_one_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 3)
				{
					add_item=add_state.add_coin_island;
					add_coin_island_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 0)
				{
					add_item=add_state.add_random_train;
				}
			}
			add_train_island02_counter=add_train_island02_counter + 1;
			break;
		case add_state.add_no_coin_moving_train:
			
			// The six trains, reaching up to 395 ahead, are spawned once. Counters 1–4 add
			// nothing, and rolling starts on the sixth call.
			if(add_no_coin_moving_train_counter == 0)
				add_moving_trains_island();
			if(add_no_coin_moving_train_counter > 4)
			{
				if(Random.Range(0,11) % 5 == 0)
				{
					add_item=add_state.add_stop_train01;
					add_train_island_counter=0;
				}
				else if(Random.Range(0,11) % 5 == 1)
				{
					add_item=add_state.add_coin_island;
					add_coin_island_counter=0;
				}
				else if(Random.Range(0,11) % 5 == 2)
				{
					add_item=add_state.add_random_train;
				}
				else if(Random.Range(0,11) % 5 == 3)
				{
					add_item=add_state.no_add;
				}
				else if(Random.Range(0,11) % 5 == 4)
				{
					add_item=add_state.add_coin_train;
					add_coin_train_counter=0;
				}
			}
			add_no_coin_moving_train_counter=add_no_coin_moving_train_counter + 1;
			break;
		case add_state.add_coin_train_one:
			if(add_coin_train_one_counter == 0)
				add_on_coin_train(Random.Range(-1,2) * 3.8f);
			if(add_coin_train_one_counter > 3)
			{
				if(Random.Range(0,13) % 2 == 0)
				{
					add_item=add_state.add_no_coin_moving_train;
					add_no_coin_moving_train_counter=0;
				}
				else if(Random.Range(0,13) % 2 == 1)
				{
					add_item=add_state.add_random_train;
				}
			}
			add_coin_train_one_counter=add_coin_train_one_counter + 1;
			break;
		case add_state.add_coin_train:
			if(add_coin_train_counter == 0)
			{
				// Both branches pass true, so the longer grid with the extra trains is always
				// built.
				if(Random.Range(0,10) % 2 == 0)
					on_coin_train(true);
				else on_coin_train(true);
			}
			if(add_coin_train_counter > 3)
			{
				if(Random.Range(0,10) % 2 == 0)
				{
					add_item=add_state.add_coin_island;
					add_coin_island_counter=0;
				}
				else if(Random.Range(0,10) % 2 == 1)
				{
					add_item=add_state.no_add;
				}
			}
			add_coin_train_counter=add_coin_train_counter + 1;
			break;
		case add_state.add_coin_island:
			if(add_coin_island_counter == 0)
			{
				add_coins();
			}
			if(add_coin_island_counter > 1)
			{
				if(Random.Range(0,13) % 4 == 0)
				{
					add_item=add_state.add_stop_train01;
					add_train_island_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 1)
				{
					add_item=add_state.add_coin_train_one;
					add_coin_train_one_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 2)
				{
					add_item=add_state.add_stop_train02;
					add_train_island02_counter=0;
				}
				else if(Random.Range(0,13) % 4 == 3)
				{
					add_item=add_state.add_random_train;
				}
			}
			add_coin_island_counter=add_coin_island_counter + 1;
			break;
		case add_state.add_random_train:
			print ("addasdfasdfasdfasdfasdf");
			add_random_trains();
			if(Random.Range(0,13) % 7 == 0)
			{
				add_item=add_state.add_stop_train01;
				add_train_island_counter=0;
			}
			else if(Random.Range(0,13) % 7 == 1)
			{
				add_item=add_state.add_no_coin_moving_train;
				add_no_coin_moving_train_counter=0;
			}
			else if(Random.Range(0,13) % 7 == 2)
			{
				add_item=add_state.add_coin_train_one;
				add_coin_train_one_counter=0;
			}
			else if(Random.Range(0,13) % 7 == 3)
			{
				add_item=add_state.add_stop_train02;
				add_train_island02_counter=0;
			}
			else if(Random.Range(0,13) % 7 == 4)
			{
				add_item=add_state.add_coin_island;
				add_coin_island_counter=0;
			}
			else if(Random.Range(0,13) % 7 == 5)
			{
				add_item=add_state.add_random_train;
			}
			else if(Random.Range(0,13) % 7 == 6)
			{
				add_item=add_state.no_add;
			}
			break;
		case add_state.no_add:
			print ("no_add");
			if(Random.Range(0,10) % 2 == 0)
			{
				if(Random.Range(0,3) == 0)
				{
					// Random.Range(-1,1) is -1 or 0, so this x is -3.8 or 3.8: a side lane only.
					add_sale(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,Random.Range(-10,10)));
					add_sale(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,Random.Range(-10,10)));
				}
				
				else if(Random.Range(0,3) == 1)
				{
					Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-10,10)), Quaternion.identity);
					Instantiate(banner2,startPos + new Vector3(-3.8f,0,Random.Range(-10,10)), Quaternion.identity);
					coin_array(startPos + new Vector3(3.8f,0,Random.Range(-10,10)),0,8);
					coin_array(startPos + new Vector3(-3.8f,0,Random.Range(-10,10)),0,8);
				}
				else
				{
					coin_array(startPos + new Vector3(3.8f,0,Random.Range(-10,10)),0,8);
					coin_array(startPos + new Vector3(-3.8f,0,Random.Range(-10,10)),0,8);
				}
			}
			// Random.Range(0,4)%2 is nonzero for 1 and 3. Half the time the state returns to
			// random trains; otherwise shopping is raised, so the next outdoor segment built leads
			// indoors.
			if(Random.Range(0,4) % 2 != 0)
				add_item=add_state.add_random_train;
			else
			{
				print ("shopping");
				shopping=true;
				add_item=add_state.no_add_shop;
			}
			break;
		case add_state.no_add_shop:
			if(Random.Range(0,2) == 0)
			{
				add_sale(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,Random.Range(-10,10)));
				add_sale(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,Random.Range(-10,10)));
			}
			
			else if(Random.Range(0,2) == 1)
			{
				Instantiate(banner1,startPos + new Vector3(3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				Instantiate(banner2,startPos + new Vector3(-3.8f,0,Random.Range(-10,10)), Quaternion.identity);
				coin_array(startPos + new Vector3(3.8f,0,Random.Range(-10,10)),0,8);
				coin_array(startPos + new Vector3(-3.8f,0,Random.Range(-10,10)),0,8);
			}
			else
			{
				coin_array(startPos + new Vector3(3.8f,0,Random.Range(-10,10)),0,8);
				coin_array(startPos + new Vector3(-3.8f,0,Random.Range(-10,10)),0,8);
			}
			// After one segment of decorations, add_shop_in takes over until add_item_in_shop ends
			// it.
			add_item=add_state.add_shop_in;
			break;
		case add_state.add_shop_in:
			add_item_in_shop();
			break;
		}
	}
	
	
	/// <summary>
	/// Runs once per segment while add_item is add_shop_in and decorates by the next segment's
	/// type. Type 1 gets banners, sales or cleaners at height 7 plus one ground cleaner, and types
	/// 2–4 use add_banners. Type 5 adds banners, adds cleaners with coin runs, or ends the shopping
	/// phase. Types 0, 6 and 7 match no branch, and the state persists until a type-5 segment ends
	/// it.
	/// </summary>
	public virtual void  add_item_in_shop()
	{
		
		if(type == 1)
		{
			
			if(Random.Range(0,20)%3 == 0)
			{
				// Random.Range(0,2)*3.8f*2-3.8f is -3.8 or 3.8, a side lane.
				Instantiate(banner1,startPos + new Vector3(Random.Range(0,2) * 3.8f * 2 - 3.8f,7,Random.Range(-10,10)), Quaternion.identity);
				Instantiate(banner2,startPos + new Vector3(0,7,Random.Range(-10,10)), Quaternion.identity);
				// Random.Range(-1,12) is 0 in one draw of thirteen, the only case that skips these
				// coin runs.
				if(Random.Range(-1,12) != 0)
				{
					coin_array(startPos + new Vector3(Random.Range(0,2) * 3.8f * 2 - 3.8f,7,Random.Range(-10,10)),0,6);
					coin_array(startPos + new Vector3(Random.Range(0,2) * 3.8f * 2 - 3.8f,7,Random.Range(-10,10)),0,6);
				}
			}
			else if(Random.Range(0,20)%3 == 1)
			{
				add_sale(startPos + new Vector3(Random.Range(0,2) * 3.8f * 2 - 3.8f,7,Random.Range(-10,10)));
				add_sale(startPos + new Vector3(0,7,Random.Range(-10,10)));
			}
			else if(Random.Range(0,20)%3 == 2)
			{
				Instantiate(cleaner,startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,7,26), Quaternion.identity);
				
				Instantiate(cleaner,startPos + new Vector3(0,7,26), Quaternion.identity);
				coin_array(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,7,0),0,8);
				coin_array(startPos + new Vector3(0,7,0),0,8);
				
			}
			Instantiate(cleaner,startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,26), Quaternion.identity);
		}
		else if(type == 2 || type == 3 || type == 4)
		{
			add_banners(startPos);
		}
		else if(type == 5)
		{
			if(Random.Range(0,20)%3 == 0)
			{
				add_banners(startPos);
			}
			else if(Random.Range(0,20)%3 == 1)
			{
				Instantiate(cleaner,startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,26), Quaternion.identity);
				
				Instantiate(cleaner,startPos + new Vector3(0,0,26), Quaternion.identity);
				coin_array(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,0),0,8);
				coin_array(startPos + new Vector3(0,0,0),0,8);
			}
			else 
			{
				// type is already 5, so the following mall segment, built with shopping false,
				// chooses an outdoor type. add_item returns to no_add, which can raise shopping
				// again later.
				shopping=false;
				// Random.Range(-1,3) is nonzero for -1, 1 and 2, so these extras appear three
				// times in four.
				if(Random.Range(-1,3) != 0)
				{
					Instantiate(banner1,startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,Random.Range(-15,15)), Quaternion.identity);
					coin_array(startPos + new Vector3(Random.Range(-1,1) * 3.8f * 2 + 3.8f,0,Random.Range(-5,5)),0,8);
					add_sale(startPos + new Vector3(0,0,Random.Range(-5,5)));
				}
				add_item=add_state.no_add;
			}
		}
	}
	
	
	public virtual void  Main()
	{}
}
