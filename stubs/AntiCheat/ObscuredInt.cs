// Stand-in for the Anti-Cheat Toolkit's ObscuredInt: an int kept as it is (no encryption), with the
// conversions the game uses; comparisons and arithmetic go through the conversion to int.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		readonly int value;

		ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt obscured) { return obscured.value; }

		public override string ToString() { return value.ToString(); }
	}
}
