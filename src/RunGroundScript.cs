/*
 * Owns one ground piece's obstacle pools: twenty walls, ten jumps, ten slides and ten coin lines,
 * all instantiated once in Awake and then reused. Each change_pos_cube call, made at Start or when
 * the camera recycles this piece, hides everything and raises the run's pace. It does this by
 * increasing the camera speed, the coins per line and the obstacle density. It then refills local
 * z from -0.5 up to 0.4 with random obstacles. Walls and jumps each also place one coin line, and
 * the pos_* counters index the next free slot of each pool.
 */
using UnityEngine;

public class RunGroundScript : MonoBehaviour {
	public GameObject wall_prefab;
	public GameObject jump_prefab;
	public GameObject slide_down_prefab;
	public bool cube_at_start;
	public GameObject line_gold_prefab;
	public RunCameraScript camera_script;
	public bool tutorial_area;

	public float distance_element = 0.1f;

	private RunGoldLineScript[] all_line;
	private GameObject[] all_wall;
	private GameObject[] all_jump;
	private GameObject[] all_slide;
	private Transform[] wall_transform;
	private Transform[] jump_transform;
	private Transform[] slide_transform;
	private Transform[] gold_transform;
	private Collider[] wall_collider;
	private Collider[] jump_collider;
	private Collider[] slide_collider;
	private int pos_wall;
	private int pos_jump;
	private int pos_slide;
	private int pos_line;
	private GameSettingsScript settings;
	private int tutorial;
	private int difficulty = 1;
	private int nbr_gold = 3;

	void Awake () 
	{
		camera_script = GameObject.Find("Main Camera").GetComponent<RunCameraScript>();
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		tutorial = settings.tuto_run;
		// A tutorial ground counts as one only until tuto_run is 1; after that it is treated as
		// normal ground and gets obstacles.
		if (tutorial_area && tutorial == 1)
		{
			tutorial_area = false;
		}
		
		// Création des blocs wall
		all_wall = new GameObject[20];
		wall_transform = new Transform[20];
		wall_collider = new Collider[20];
		
		for (int i = 0; i < all_wall.Length; i++)
		{
			all_wall[i] = (GameObject)Instantiate(wall_prefab);		
			all_wall[i].transform.parent = transform;
			wall_transform[i] = all_wall[i].transform;
			wall_collider[i] = all_wall[i].GetComponent<Collider>();
		}
		
		// Création des blocs jump 
		all_jump = new GameObject[10];
		jump_transform = new Transform[10];
		jump_collider = new Collider[10];
		
		for (int i = 0; i < all_jump.Length; i++)
		{
			all_jump[i] = (GameObject)Instantiate(jump_prefab);		
			all_jump[i].transform.parent = transform;
			jump_transform[i] = all_jump[i].transform;
			jump_collider[i] = all_jump[i].GetComponent<Collider>();
		}
		
		// Création des blocs slide
		all_slide = new GameObject[10];
		slide_transform = new Transform[10];
		slide_collider = new Collider[10];
		
		for (int i = 0; i < all_jump.Length; i++)
		{
			all_slide[i] = (GameObject)Instantiate(slide_down_prefab);		
			all_slide[i].transform.parent = transform;
			slide_transform[i] = all_slide[i].transform;
			slide_collider[i] = all_slide[i].GetComponent<Collider>();
		}
		
		// Création afficheur de gold
		all_line = new RunGoldLineScript[10];
		gold_transform = new Transform[10];
		
		for (int i = 0; i < all_line.Length; i++)
		{
			GameObject go = (GameObject)Instantiate(line_gold_prefab);
			all_line[i] = go.GetComponent<RunGoldLineScript>();
			all_line[i].transform.parent = transform;
			gold_transform[i] = all_line[i].transform;
		}
		
		// desactive_all parks every pooled object at the world origin, turns off wall, jump and
		// slide colliders, and zeroes the slot counters, so every refill fills from slot zero.
		desactive_all();
	}
	
	void Start () 
	{
		if (cube_at_start)
		{
			change_pos_cube();
		}
	}
	
	void desactive_all()
	{
		desactive_select(wall_transform);
		desactive_select(jump_transform);
		desactive_select(slide_transform);
		desactive_select(gold_transform);
		disable_collider(wall_collider);
		disable_collider(slide_collider);
		disable_collider(jump_collider);
		pos_wall = 0;
		pos_jump = 0;
		pos_slide = 0;
		pos_line = 0;
	}
	
	void desactive_select(Transform[] list)
	{
		foreach (Transform item in list)
		{
			item.position = Vector3.zero;
		}
	}
	
	void disable_collider(Collider[] list)
	{
		foreach (Collider item in list)
		{
			item.enabled = false;	
		}
	}
	
	public void change_pos_cube()
	{
		desactive_all();
		if (!tutorial_area)
		{
			if (settings)
			{
				difficulty++;
			}
		
			// Spacing shrinks by 0.015 per refill down to a floor of 0.1, so the default 0.1 stays
			// there from the start. Camera speed rises 0.5 per refill up to 35, and coins per line
			// rise by one up to 10.
			distance_element -= 0.015f;
			if (distance_element < 0.1f)
			{
				distance_element = 0.1f;
			}
		
			camera_script.speed += 0.5f;
			if (camera_script.speed > 35)
			{
				camera_script.speed = 35;
			}
		
			nbr_gold++;
			if (nbr_gold > 10)
			{
				nbr_gold = 10;
			}
		

			// At spacing 0.1 the loop visits about nine z values from -0.5 to 0.3, since float
			// steps may add or drop one. Each roll of 0–99 gives a wall on 0–39, a jump on 40–80
			// and a slide on 81–99. Nine walls use eighteen of the twenty wall slots, and walls
			// plus jumps use at most nine of the ten coin lines.
			for (float z_pos = -0.5f; z_pos < 0.4f; z_pos+=distance_element)
			{
				int rnd = Random.Range(0,100);
				if (rnd < 40)
				{
					put_wall(z_pos);
				}
				else if (rnd <= 80)
				{
					put_jump(z_pos);
				}
				else if (rnd <= 100)
				{
					put_slide(z_pos);
				}

			}		
		}
	}
	
	public void valid_tutorial()
	{
	}
	
	public void put_wall(float z_pos)
	{
		float x_pos = 0;
		// The first wall takes a random lane at local x -0.33, 0 or 0.33.
		int rnd = Random.Range(0,3);
		bool[] line_position = new bool[3];
		if (rnd == 0)
		{
			x_pos = -0.33f;
			line_position[0] = true;
		}
		else if (rnd == 1)
		{
			x_pos = 0;
			line_position[1] = true;
		}
		else if (rnd == 2)
		{
			x_pos = 0.33f;
			line_position[2] = true;
		}
		
		wall_transform[pos_wall].localPosition = new Vector3(x_pos,22,z_pos);
		wall_collider[pos_wall].enabled = true;	
		pos_wall++;
		rnd = Random.Range(0,3);
		
		// The second roll is overridden here, so every wall row gets a second wall in one of the
		// two other lanes, which leaves exactly one lane open.
		rnd = 2;
		
		if (rnd == 2)
		{
			rnd = Random.Range(0,2);
			if (rnd == 0 && x_pos == 0)
			{
				x_pos = 0.33f;
				line_position[2] = true; 
			}
			else if (rnd == 1 && x_pos == 0)
			{
				x_pos = -0.33f;
				line_position[0] = true;
			}
			else if (rnd == 0 && x_pos == 0.33f)
			{
				x_pos = -0.33f;
				line_position[0] = true;
			}
			else if (rnd == 1 && x_pos == 0.33f)
			{
				x_pos = 0;	
				line_position[1] = true;
			}
			else if (rnd == 0 && x_pos == -0.33f)
			{
				x_pos = 0.33f;
				line_position[2] = true;
			}
			else if (rnd == 1 && x_pos == -0.33f)
			{
				x_pos = 0;	
				line_position[1] = true;
			}			
			wall_transform[pos_wall].localPosition = new Vector3(x_pos,22,z_pos);
			wall_collider[pos_wall].enabled = true;	
			pos_wall++;
		}
		// Exactly one entry is still false, so only one of these branches moves the coin line. For
		// example, walls at -0.33 and 0.33 put the coins at x 0, height 8.
		if (!line_position[0])
		{
			all_line[pos_line].transform.localPosition = new Vector3(-0.33f,8,z_pos);
		}
		if (!line_position[1])
		{
			all_line[pos_line].transform.localPosition = new Vector3(0,8,z_pos);
		}
		if (!line_position[2])
		{
			all_line[pos_line].transform.localPosition = new Vector3(0.33f,8,z_pos);
		}
		all_line[pos_line].aff_line_gold(nbr_gold);
		pos_line++;
	}
	
	public void put_jump(float z_pos)
	{
		// A jump sits centred at height 5, and its coin line takes a random lane using the arc
		// layout.
		jump_transform[pos_jump].localPosition = new Vector3(0,5,z_pos);
		jump_collider[pos_jump].enabled = true;	
		pos_jump++;
		int rnd = Random.Range(0,3);
		if (rnd == 0)
		{
			all_line[pos_line].transform.localPosition = new Vector3(0.33f,8,z_pos);
		}
		else if (rnd == 1)
		{
			all_line[pos_line].transform.localPosition = new Vector3(0,8,z_pos);
		}
		else if (rnd == 2)
		{
			all_line[pos_line].transform.localPosition = new Vector3(-0.33f,8,z_pos);
		}
		all_line[pos_line].aff_circle_gold(nbr_gold);
		pos_line++;
	}
	
	/// <summary>
	/// Slides get no coin line.
	/// </summary>
	public void put_slide(float z_pos)
	{
		slide_transform[pos_slide].localPosition = new Vector3(0,27,z_pos);
		slide_collider[pos_slide].enabled = true;	
		pos_slide++;
	}
}
