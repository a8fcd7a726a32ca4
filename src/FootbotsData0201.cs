/*
 * Supplies a fixed move table through the IBMLData getters: 74 CBML.MOVEDIR values and the indices
 * where each of 39 steps ends. The counts in totalBlock and totalSteps equal the lengths of
 * moveDir and stepsEnd. The last stepsEnd value, 73, is the last index of moveDir, so editing one
 * array means updating the others to match.
 */
using UnityEngine;

public class FootbotsData0201 : MonoBehaviour, IBMLData{
	private int totalBlock = 74;
	private int totalSteps = 39;
	private CBML.MOVEDIR[] moveDir = new CBML.MOVEDIR[] {
		CBML.MOVEDIR.noMove,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus,
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Zminus,	
		CBML.MOVEDIR.Zplus,	
		CBML.MOVEDIR.Zminus,	
		CBML.MOVEDIR.Zplus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Xminus,	
		CBML.MOVEDIR.Xminus,	
		CBML.MOVEDIR.Yplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Yplus,	
		CBML.MOVEDIR.Yplus,	
		CBML.MOVEDIR.Yplus,	
		CBML.MOVEDIR.Yplus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Yminus,	
		CBML.MOVEDIR.Zminus,	
		CBML.MOVEDIR.Zplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Xplus,	
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Xminus,
		CBML.MOVEDIR.Xminus,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Xminus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Xminus,
		CBML.MOVEDIR.Xplus,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Xplus,
		CBML.MOVEDIR.Xminus,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus,
		CBML.MOVEDIR.Yminus,
		CBML.MOVEDIR.Yminus,
		CBML.MOVEDIR.Yminus,
		CBML.MOVEDIR.Yminus,
		CBML.MOVEDIR.Yminus,
		CBML.MOVEDIR.Yminus,
		CBML.MOVEDIR.Xplus,
		CBML.MOVEDIR.Xplus,
		CBML.MOVEDIR.Yplus,
		CBML.MOVEDIR.Zminus,
		CBML.MOVEDIR.Zplus
	};
	/// <summary>
	/// End indices in ascending order; between entries 7 and 11 lie indices 8 to 11, which are four
	/// Yminus moves, and the first entry, 0, covers only the opening noMove.
	/// </summary>
	private int[] stepsEnd = new int[] {
		0, 2, 3, 5, 7, 11, 13, 15, 16, 18, 19, 21, 23, 27, 29, 31, 32, 34, 36, 38, 40, 42, 44, 47, 48, 49, 51, 53, 54, 56, 58, 60, 62, 64, 66, 68, 70, 71, 73 
	};
	public int getTotalBlock(){return this.totalBlock;}
	public int getTotalSteps(){return this.totalSteps;}
	/// <summary>
	/// Returns the array itself, not a copy, so any write by a caller changes this table.
	/// </summary>
	public CBML.MOVEDIR[] getMovement(){return this.moveDir;}
	public int[] getStepsEnd(){return stepsEnd;}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
