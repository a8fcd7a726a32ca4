/// <summary>
/// Assembly data types: the direction a block slides in when it is placed.
/// </summary>
public class CBML {
	public enum MOVEDIR {
		noMove,
		Xplus,
		Xminus,
		Yplus,
		Yminus,
		Zplus,
		Zminus,
		A4plus,
		G0101_1
	}
}
