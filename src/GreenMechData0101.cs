/*
 * Holds another move table for IBMLData: 15 moves and 10 step ends, and the last end, 14, is the
 * final moveDir index.
 */
using UnityEngine;
public class GreenMechData0101 : MonoBehaviour, IBMLData {
	
	private int totalBlock = 15;
	private int totalSteps = 10;
	private CBML.MOVEDIR[] moveDir = new CBML.MOVEDIR[] {
		 CBML.MOVEDIR.noMove,
		 CBML.MOVEDIR.noMove,
		 CBML.MOVEDIR.Yplus,
		 CBML.MOVEDIR.Yplus,
		 CBML.MOVEDIR.Yplus,
		 CBML.MOVEDIR.Xminus,
		 CBML.MOVEDIR.Xminus,
		 CBML.MOVEDIR.Xminus,
		 CBML.MOVEDIR.Xminus,
		 CBML.MOVEDIR.A4plus,
		 CBML.MOVEDIR.G0101_1,
		 CBML.MOVEDIR.A4plus,
		 CBML.MOVEDIR.noMove,
		 CBML.MOVEDIR.noMove,
		 CBML.MOVEDIR.A4plus
	};
	/// <summary>
	/// The first step ends at 1, so it holds both opening noMove entries.
	/// </summary>
	private int[] stepsEnd = new int[] {
		1, 2, 3, 4, 6, 8, 9,10,11,14
	};
	public int getTotalBlock(){return this.totalBlock;}
	public int getTotalSteps(){return this.totalSteps;}
	public CBML.MOVEDIR[] getMovement(){return this.moveDir;}
	public int[] getStepsEnd(){return stepsEnd;}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
