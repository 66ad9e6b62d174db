/*
 * Tracks one membrane's life points, tinting its material blue at 3, orange at 2 and red at 1; at
 * 0 it passes its name, which must parse as its list index, to MedusaManager.
 */
using UnityEngine;

public class MembraneManager : MonoBehaviour {

	public GameObject membraneLink;
	
	private int m_membraneLifePoint = 3;
	void Start () {
		renderer.material.color = new Color(0,0,1);
		
	}
	public int MembraneLifePoint{
		
		get{
			return m_membraneLifePoint;
		}
		
		set{
			m_membraneLifePoint = value;
			switch(m_membraneLifePoint)
			{
			case 0:
				MedusaManager.OnMembraneDestruction(name);
				break;
			case 1:
				renderer.material.color = new Color(1,0,0);
				break;
			case 2:
				renderer.material.color = new Color(1, 0.39f, 0);
				break;
			case 3:
				renderer.material.color = new Color(0,0,1);
				break;
			}
		}
	}
	
}
