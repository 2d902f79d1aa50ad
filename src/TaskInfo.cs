// One mission row of gameData/task.
public class TaskInfo {
	public PlayingMethod.Method method;
	public int levelID;
	public int ringId;
	public int[] airports;
	public float timeLimit;
	public float maxTime;
	public float masterTime;
	public int exp;
}
