/// <summary>
/// Packs up to eight on/off flags into the low byte of an int and reads them back. SetBitFlag ORs
/// and InvertedBitFlag XORs one power of two into the caller's int through ref, chosen by a 1-based
/// index: indices 1 to 7 select 1 through 64, and every other index, including 0, 8 or a negative,
/// falls through to 128. For example, SetBitFlag(3, ref b) with b = 1 leaves b = 5, and
/// InvertedBitFlag(3, ref b) then returns it to 1. CheckBitFlag reverses this, filling a new
/// eight-element array where element i is true when bit 2^i is set, so setter index n matches
/// element n−1. Bits from 256 up are neither set nor read by these methods.
/// </summary>
public class BitOperation
{
	public static int BIT_FLAG_1 = 1;

	public static int BIT_FLAG_2 = 2;

	public static int BIT_FLAG_4 = 4;

	public static int BIT_FLAG_8 = 8;

	public static int BIT_FLAG_16 = 16;

	public static int BIT_FLAG_32 = 32;

	public static int BIT_FLAG_64 = 64;

	public static int BIT_FLAG_128 = 128;

	public static int BIT_FLAG_256 = 256;

	public static int BIT_FLAG_512 = 512;

	public static int BIT_FLAG_1024 = 1024;

	public static int BIT_FLAG_2048 = 2048;

	public static int BIT_FLAG_5012 = 4096;

	public static int BIT_FLAG_10024 = 8192;

	public static int BIT_FLAG_20048 = 16384;

	public static int BIT_FLAG_40056 = 32768;

	public static void SetBitFlag(int index, ref int bit)
	{
		switch (index)
		{
		case 1:
			bit |= BIT_FLAG_1;
			break;
		case 2:
			bit |= BIT_FLAG_2;
			break;
		case 3:
			bit |= BIT_FLAG_4;
			break;
		case 4:
			bit |= BIT_FLAG_8;
			break;
		case 5:
			bit |= BIT_FLAG_16;
			break;
		case 6:
			bit |= BIT_FLAG_32;
			break;
		case 7:
			bit |= BIT_FLAG_64;
			break;
		default:
			bit |= BIT_FLAG_128;
			break;
		}
	}

	public static void InvertedBitFlag(int index, ref int bit)
	{
		switch (index)
		{
		case 1:
			bit ^= BIT_FLAG_1;
			break;
		case 2:
			bit ^= BIT_FLAG_2;
			break;
		case 3:
			bit ^= BIT_FLAG_4;
			break;
		case 4:
			bit ^= BIT_FLAG_8;
			break;
		case 5:
			bit ^= BIT_FLAG_16;
			break;
		case 6:
			bit ^= BIT_FLAG_32;
			break;
		case 7:
			bit ^= BIT_FLAG_64;
			break;
		default:
			bit ^= BIT_FLAG_128;
			break;
		}
	}

	public static void CheckBitFlag(int bit, out bool[] isFlag)
	{
		isFlag = new bool[8];
		for (int i = 0; i < isFlag.Length; i++)
		{
			isFlag[i] = false;
		}
		if ((bit & BIT_FLAG_1) != 0)
		{
			isFlag[0] = true;
		}
		if ((bit & BIT_FLAG_2) != 0)
		{
			isFlag[1] = true;
		}
		if ((bit & BIT_FLAG_4) != 0)
		{
			isFlag[2] = true;
		}
		if ((bit & BIT_FLAG_8) != 0)
		{
			isFlag[3] = true;
		}
		if ((bit & BIT_FLAG_16) != 0)
		{
			isFlag[4] = true;
		}
		if ((bit & BIT_FLAG_32) != 0)
		{
			isFlag[5] = true;
		}
		if ((bit & BIT_FLAG_64) != 0)
		{
			isFlag[6] = true;
		}
		if ((bit & BIT_FLAG_128) != 0)
		{
			isFlag[7] = true;
		}
	}
}
