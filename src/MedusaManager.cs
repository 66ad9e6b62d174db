using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Static state for one play session. Initialize must run first, since the membrane and free-index
/// lists stay null until it does.
/// </summary>
public static class MedusaManager
{
	private static short m_medusaLifePoint = 3;
	/// <summary>
	/// The setter refreshes the LifePoints text only for 0, 1 and 2, and reaching 0 ends the game,
	/// so Initialize writes "3" itself.
	/// </summary>
	private static short MedusaLifePoint{
		get{
			return m_medusaLifePoint;
		}
		
		set{
			m_medusaLifePoint = value;
			switch(m_medusaLifePoint)
			{
			case 0:
				Game.IsLoose();
				GameObject.Find("LifePoints").GetComponent<TextMesh>().text = "0";
				break;
			case 1:
				GameObject.Find("LifePoints").GetComponent<TextMesh>().text = "1";
				break;
			case 2:
				GameObject.Find("LifePoints").GetComponent<TextMesh>().text = "2";
				break;
			}
		}
	}
	
	private static short friendCount;
	
	private static List<GameObject> membranes;
	private static int m_membranesCount;
	public static int MembraneCount{
		get{
			return m_membranesCount;
		}
		
		// Acts only on a real change, so assigning the same count skips SetGameParameters. 32
		// means every membrane slot is active.
		set{
			if(value != m_membranesCount)
			{
				m_membranesCount = value;
				Game.SetGameParameters();
				if(m_membranesCount == 32)
				{
					Game.IsWon();
				}
			}
		}
	}
	private static GameObject membranesBase;
	public static void RotateMembranes(float _angle)
	{
		membranesBase.transform.Rotate(0, -_angle,0);
	}
	
	private static GameObject medusa;
	private static List<int> freeIndexes;
	
	private enum GameModeEnum {REPAIR, BUILD};
	private static GameModeEnum GameMode = GameModeEnum.BUILD;
	
	//when left the collider of the medusa, call this method
	public static void CollisionWithFriend()
	{
		switch(GameMode)
		{
		case GameModeEnum.BUILD:
			Build();
			break;
		case GameModeEnum.REPAIR:
			Repair();
			break;
		}	
	}
	
	public static void CollisionWithEnnemy(){
		MedusaLifePoint--;
	}
	
	//call this method when a membrane is destroyed
	public static void OnMembraneDestruction(string _name){
		// Membrane objects are named by their list index, "0" to "31", so the name converts
		// straight back to the index.
		int index = System.Convert.ToInt32( _name );
		membranes[index].GetComponent<MembraneManager>().MembraneLifePoint = 3;
		membranes[index].SetActive(false);
		// The slot is free again, so a later build can fill it and the win needs all 32.
		freeIndexes.Add(index);
		--MembraneCount;
	}
	
	//succession of 0 -> 1 -> 2 then create a new membrane
	private static void Build()
	{
		switch(friendCount)
		{
		case 0:
		case 1:
			++friendCount;
			break;
		case 2:
			friendCount = 0;
			CreateNewMembrane();
			break;
		}
		
		// Runs after the count changes so the energy-ball FX show the new count.
		UpdateMedusaState(GameModeEnum.BUILD);
	}
	private static void UpdateMedusaState(GameModeEnum _mode)
	{
		if(_mode == GameModeEnum.BUILD)
		{
			//Stop the repair mode fx
			GameObject.Find("RepairModeFX").particleSystem.Stop();
			//play the fx on the medusa based on the number of friends collided on left the medusa
			switch(friendCount)
			{
				case 0:
				GameObject.Find("EnergyBallFX1").particleSystem.Stop();	
				GameObject.Find("EnergyBallFX2A").particleSystem.Stop();
				GameObject.Find("EnergyBallFX2B").particleSystem.Stop();
				break;
				case 1:
				GameObject.Find("EnergyBallFX1").particleSystem.Play();	
				GameObject.Find("EnergyBallFX2B").particleSystem.Play();
				break;
				case 2:
				GameObject.Find("EnergyBallFX1").particleSystem.Play();	
				GameObject.Find("EnergyBallFX2A").particleSystem.Play();
				GameObject.Find("EnergyBallFX2B").particleSystem.Play();
				break;
			}
		}else{
			GameObject.Find("RepairModeFX").particleSystem.Play();	
			GameObject.Find("EnergyBallFX1").particleSystem.Stop();	
			GameObject.Find("EnergyBallFX2A").particleSystem.Stop();
			GameObject.Find("EnergyBallFX2B").particleSystem.Stop();
		}
	}
	//enable a membrane
	private static void CreateNewMembrane()
	{
		// Random.Range with ints excludes the upper bound, so randPos is valid while freeIndexes
		// is non-empty. The 23 free slots at start plus the 9 active ones make 32.
		int randPos = Random.Range(0,freeIndexes.Count);
		int index = freeIndexes[randPos];
		GameObject thunderMembrane = membranes[index];
		thunderMembrane.SetActive(true);
		GameObject membraneLink = thunderMembrane.transform.FindChild("MembraneLink").gameObject;
		membraneLink.SetActive(true);
		membraneLink.GetComponent<LighningRodManager>().CreationTime = Time.time;
		// Removes by position, not value, so each index is handed out once until
		// OnMembraneDestruction gives it back.
		freeIndexes.RemoveAt(randPos);
		++MembraneCount;	
	}
	//restore membrane life points based on their state
	private static void Repair()
	{
		// Heals one step on one membrane per friend, most damaged first: a red (1) one is raised
		// before any orange (2) one is touched.
		foreach(GameObject membrane in membranes)
		{
			//if there is a red membrane, turn it into orange
			if(membrane.GetComponent<MembraneManager>().MembraneLifePoint == 1)
			{
				membrane.GetComponent<MembraneManager>().MembraneLifePoint = 2;
				return;
			}
		}
		foreach(GameObject membrane in membranes)
		{
			//if there is an orange membrane, turn it into blue
			if(membrane.GetComponent<MembraneManager>().MembraneLifePoint == 2)
			{
				membrane.GetComponent<MembraneManager>().MembraneLifePoint = 3;
				return;
			}
			
		}
	}
	
	public static void ChangeMode()
	{
		GameMode = (GameMode == GameModeEnum.BUILD) ?GameModeEnum.REPAIR: GameModeEnum.BUILD;	
		UpdateMedusaState(GameMode);	
	}
	
	//initialize the membranes vector
	//Initialize the medusa when player click on a level
	public static void Initialize()
	{
		
		//initialize the membranes linked to the medusa
		membranesBase = GameObject.Find("Membranes");
		membranes = new List<GameObject>();
		if(membranesBase == null)
		{
			Debug.Log("could not find membranes go");	
		}
		//find all membranes gameobject and disable them
		for(int i = 0; i < 32; ++i)
		{
			// GameObject.Find only returns active objects, so all 32 membranes must be active in
			// the scene when this runs.
			GameObject newGameObject = GameObject.Find(i.ToString());
			membranes.Add(newGameObject);
			newGameObject.SetActive(false);
			newGameObject.transform.FindChild("MembraneLink").gameObject.SetActive(false);
		}
		//enable the starting membranes
		for(int i = 0; i < 3; ++i)
		{
			membranes[i].SetActive(true);
		}for(int i = 11; i < 14; ++i)
		{
			membranes[i].SetActive(true);
		}for(int i = 21; i < 24; ++i)
		{
			membranes[i].SetActive(true);
		}
		// Nine starting membranes: 0-2, 11-13 and 21-23. The free list below is their complement
		// (8 + 7 + 8 = 23).
		MembraneCount = 9;
		freeIndexes = new List<int>();
		//load every index of free membranes
		for(int i = 3; i < 11; ++i)
		{
			freeIndexes.Add(i);
		}
		for(int i = 14; i < 21; ++i)
		{
			freeIndexes.Add(i);
		}
		for(int i = 24; i < 32; ++i)
		{
			freeIndexes.Add(i);
		}
		
		//initialize the medusa
		medusa = GameObject.Find("Medusa");
		MedusaLifePoint = 3;
		// Each game starts in build mode with no friend counted, as its hidden fx show.
		GameMode = GameModeEnum.BUILD;
		friendCount = 0;
		//Hide all medusa fx
		GameObject.Find("EnergyBallFX1").particleSystem.Stop();	
		GameObject.Find("EnergyBallFX2A").particleSystem.Stop();
		GameObject.Find("EnergyBallFX2B").particleSystem.Stop();
		GameObject.Find("LifePoints").GetComponent<TextMesh>().text = "3";
		
		//disable reactors
		leftReactor = GameObject.Find("SimpleFlameLateralLeft");
		rightReactor = GameObject.Find("SimpleFlameLateralRight");
		leftReactor.SetActive(false);
		rightReactor.SetActive(false);
	}
	
	static GameObject leftReactor, rightReactor;
	//called when win
	public static bool SwimAway()
	{
		// Parenting the membranes to the medusa and lighting the reactors happen only on the first
		// call. Later calls just move.
		if(membranesBase.transform.parent != medusa.transform)
		{
			membranesBase.transform.parent = medusa.transform;
			//enable reactors
			leftReactor.SetActive(true);
			rightReactor.SetActive(true);
		}
		Vector3 forward =medusa.transform.TransformDirection(0, 0, -10);
		medusa.transform.Translate(forward*Time.deltaTime);
		// Polled each frame until the medusa passes z 120, moving 10 units per second scaled by
		// deltaTime.
		return medusa.transform.position.z > 120;
	}
	
	//called when loose
	public static void IsDead()
	{
		GameObject particleExplosion = GameObject.Find("ExplosionMembrane");
		// One explosion per list entry, all 32, including inactive membranes.
		foreach(GameObject membrane in membranes)
		{
			Vector3 tmpFwd = membrane.transform.TransformDirection( 32 , 0,0);
			GameObject tmp =Object.Instantiate(particleExplosion,  tmpFwd, Quaternion.identity) as GameObject;
			
			Object.Destroy(tmp , 3);
		}
		medusa.SetActive(false);
		membranesBase.SetActive(false);
	}
}
