/// <summary>
/// Groups the player's actions; Accept reads the Submit button.
/// </summary>
public class CPlayerActions
{
	public CPlayerAction Accept = new CPlayerAction("Submit");
}
