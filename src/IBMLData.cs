/// <summary>
/// Assembly data of one robot model, read block by block.
/// </summary>
public interface IBMLData {
	int getTotalBlock();
	int getTotalSteps();
	CBML.MOVEDIR[] getMovement();
	int[] getStepsEnd();
}
