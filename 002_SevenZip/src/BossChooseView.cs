/*
 * Forwards each slot state change to the boss base at the same index in bossBases.
 */
using UnityEngine;

public class BossChooseView : MonoBehaviour 
{
	public BossBase[] bossBases;
	
	public void setNormal(int pIndex, int pHeroID)
	{
		bossBases[pIndex].setNormal(pHeroID);
	}
	
	public void setEmpty(int pIndex)
	{
		bossBases[pIndex].setEmpty();
	}
	
	public void setLocked(int pIndex)
	{
		bossBases[pIndex].setLocked();
	}
}
