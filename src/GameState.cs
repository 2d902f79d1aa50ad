/// <summary>
/// Holds the current menu screen and the previous one as statics.
/// </summary>
public class GameState {
	public enum State { HomePage, PlaneShow, MyPlane, Shop, SelectTask }
	public static State state, preState;
}
