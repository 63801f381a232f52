/// <summary>
/// Game modes; their values 0 to 2 index Analytics_Manager's arrays and are read back from
/// selected_mode.
/// </summary>
public enum Mode_Type
{
	classic,
	shoot,
	catcher
}
