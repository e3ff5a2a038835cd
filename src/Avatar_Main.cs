/*
 * Holds a group of fixed-layout avatar tables as one record: a buy price, start-up chip and gold
 * costs, chip rates, chip transforms, a fashion equipment list and effect names. The constructor
 * pre-allocates the fixed-size sections and publishes the instance through _Instance. Deserialize
 * then fills every section from one streamCutter in a set order. Some sections are stored column
 * by column, so their reads are split into A and B passes over all entries.
 */
using UnityEngine;

public class Avatar_Main : DataType.BaseData
{
	#region DataS
	public const int MAX_COLOR = 5;
	public const int MAX_STAR = 5;

	public class RBuyPrice:DataType.ExcelData
	{
		public ushort FirstOneDraw;
		public ushort OneDrawPrice;
		public ushort TenDrawPrize;
		public override void Deserialize(streamCutter sc)
		{
			FirstOneDraw = sc.getuShort();
			OneDrawPrice = sc.getuShort();
			TenDrawPrize = sc.getuShort();
		}
	}
	/// <summary>
	/// Five of these rows are read. DeserializeA gives Color_Kind and one Chip value per star, and
	/// DeserializeB gives one Gold value per star at a later point in the stream. Chip and Gold
	/// stay null until the matching pass runs.
	/// </summary>
	public class RStartUpNeedChip 
	{
		public byte Color_Kind;
		public int[] Chip;
		public int[] Gold;
		public void DeserializeA(streamCutter sc)
		{
			Color_Kind = sc.getByte();
			Chip = new int[MAX_STAR];
			for (int i = 0; i < Chip.Length; i++)
				Chip[i] = sc.getInt();
		}
		public void DeserializeB(streamCutter sc)
		{
			Gold = new int[MAX_STAR];
			for (int i = 0; i < Gold.Length; i++)
				Gold[i] = sc.getInt();
		}
	}
	public class RRate : DataType.ExcelData
	{
		public int Random;
		public byte Get;
		public override void Deserialize(streamCutter sc)
		{
			Random = sc.getInt();
			Get = sc.getByte();
		}
	}
	/// <summary>
	/// Color gets one value per color from DeserializeA, and Num gets one RRate per color from
	/// DeserializeB.
	/// </summary>
	public class RGetChipRate
	{
		public int[] Color;
		public RRate[] Num;
		public void DeserializeA(streamCutter sc)
		{
			Color = new int[MAX_COLOR];
			for (int i = 0; i < Color.Length; i++)
				Color[i] = sc.getInt();
		}
		public void DeserializeB(streamCutter sc)
		{
			Num = new RRate[MAX_COLOR];
			for (int i = 0; i < Num.Length; i++)
			{
				Num[i] = new RRate();
				Num[i].Deserialize(sc);
			}
		}
	}
	public class RTransChip:DataType.ExcelData
	{
		public byte Need_Color;
		public int Need_Chip;
		public int Need_Gold;
		public int Need_Cash;
		public override void Deserialize(streamCutter sc)
		{
			Need_Color = sc.getByte();
			Need_Chip = sc.getInt();
			Need_Gold = sc.getInt();
			Need_Cash = sc.getInt();
		}
	}
	public class RTransChipGet:DataType.ExcelData
	{
		public RRate[] Num;
		public override void Deserialize(streamCutter sc)
		{
			// Three rate rows per record, since MAX_COLOR - 2 with MAX_COLOR at 5 is 3.
			Num = new RRate[MAX_COLOR - 2];
			for (int i = 0; i < Num.Length; i++)
			{
				Num[i] = new RRate();
				Num[i].Deserialize(sc);
			}
		}
	}
	public class REffect:DataType.ExcelData
	{
		public int ID;
		public int[] Lv;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Lv = new int[MAX_STAR];
			for (int i = 0; i < Lv.Length; i++)
				Lv[i] = sc.getInt();
		}
	}
	public class RFashionEQ:DataType.ExcelData
	{
		public int ID;
		public int ICON;
		public string Name;
		public string MOB;
		public byte Kind;
		public REffect[] Effect;
		public string Discription;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			ICON = sc.getInt();
			Name = TirmTrailingSpace(sc.getString(30));
			MOB = TirmTrailingSpace(sc.getString(6));
			Kind = sc.getByte();
			// Each equipment item carries exactly three effects, and each effect has one Lv value
			// per star.
			Effect = new REffect[3];
			for (int i = 0; i < Effect.Length; i++)
			{
				Effect[i] = new REffect();
				Effect[i].Deserialize(sc);
			}
			Discription = TirmTrailingSpace(sc.getString(100));
		}
	}
	public class REffectInfo:DataType.ExcelData
	{
		public byte ID;
		public string Effect;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getByte();
			Effect = TirmTrailingSpace(sc.getString(8));
		}
	}
	#endregion

	#region Rule S
	#endregion
	
	#region var
	public static Avatar_Main _Instance;
	public RBuyPrice BuyPrice;
	public RStartUpNeedChip[] StartUpNeedChip;

	public RGetChipRate OneGetChipRate;
	public RGetChipRate TenGetChipRate;
	public RTransChip[] TransChip;
	public RTransChipGet NormalTransChipGet;
	public RTransChipGet DoubleTransChipGet;
	public RFashionEQ[] FashionEQ;
	public REffectInfo[] EffectInfo;
	#endregion
	
	#region Constructor
	public Avatar_Main()
	{
		_Instance = this;
		
		BuyPrice = new RBuyPrice();
		
		StartUpNeedChip = new RStartUpNeedChip[MAX_STAR];
		for (int i = 0; i < StartUpNeedChip.Length; i++)
			StartUpNeedChip[i] = new RStartUpNeedChip();

		OneGetChipRate = new RGetChipRate();
		TenGetChipRate = new RGetChipRate();
		// Four transform rows, one fewer than the number of colors.
		TransChip = new RTransChip[MAX_COLOR - 1];
		for (int i = 0; i < TransChip.Length; i++)
			TransChip[i] = new RTransChip();
		NormalTransChipGet = new RTransChipGet();
		DoubleTransChipGet = new RTransChipGet();
		// A fixed block of 12 rows; Deserialize reads exactly that many, with no count taken from
		// the stream.
		EffectInfo = new REffectInfo[12];
		for (int i = 0; i < EffectInfo.Length; i++)
			EffectInfo[i] = new REffectInfo();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		
		BuyPrice.Deserialize(sc);

		// The two loops must stay separate and in this order, because all five A parts precede all
		// five B parts in the stream. A single merged loop would misread every value after the
		// first row.
		for (int i = 0; i < StartUpNeedChip.Length; i++)
			StartUpNeedChip[i].DeserializeA(sc);
		for (int i = 0; i < StartUpNeedChip.Length; i++)
			StartUpNeedChip[i].DeserializeB(sc);

		// The two rate tables use the same column layout: both Color arrays come before both Num
		// arrays.
		OneGetChipRate.DeserializeA(sc);
		TenGetChipRate.DeserializeA(sc);
		OneGetChipRate.DeserializeB(sc);
		TenGetChipRate.DeserializeB(sc);

		for (int i = 0; i < TransChip.Length; i++)
			TransChip[i].Deserialize(sc);
		NormalTransChipGet.Deserialize(sc);
		DoubleTransChipGet.Deserialize(sc);
		// Only the fashion list is preceded by its length. A count of 0 leaves FashionEQ as an
		// empty array, and the array is replaced on every call rather than reused.
		ushort count = sc.getuShort();
		FashionEQ = new RFashionEQ[count];
		for (int i = 0; i < FashionEQ.Length; i++)
		{
			FashionEQ[i] = new RFashionEQ();
			FashionEQ[i].Deserialize(sc);
		}

		for (int i = 0; i < EffectInfo.Length; i++)
			EffectInfo[i].Deserialize(sc);
	}
	#endregion
}
