// The modes of Mode_Type, in the same order, as keys of their localized names.
public enum Mode_ID
{
	mode_classic,
	mode_shoot,
	mode_catcher
}
