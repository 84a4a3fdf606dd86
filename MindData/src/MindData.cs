namespace MindData
{
	//Make all variables stored in the NeuroSky phone's memory
	public class MindDataType
	{
		//Sinal controller
		private int poolSignal;
		//Electrical signal
		private int raw;
		//attentation level
		private int attention;
		//Meditation Level
		private int meditation;
		//Power of 8 type of brain wave
		private EEGPOWER eegPower;
		/// <summary>
		/// Setters store the value as given, with no range check.
		/// </summary>
		public void Set_Raw(int value)
		{
			this.raw = value;
		}
		public int Get_Raw()
		{
			return this.raw;
		}
		public void Set_PoolSignal(int value)
		{
			this.poolSignal = value;
		}
		public int Get_PoolSignal()
		{
			return this.poolSignal;
		}
		public void Set_Attention(int value)
		{
			this.attention = value;
		}
		public int Get_Attention()
		{
			return this.attention;
		}
		public void Set_Meditation(int value)
		{
			this.meditation = value;
		}
		public int Get_Meditation()
		{
			return this.meditation;
		}
		/// <summary>
		/// The struct is copied in, so later edits to the caller's variable do not reach this
		/// object. Until this is first called, all eight bands read zero.
		/// </summary>
		public void Set_EEGPoser(EEGPOWER value)
		{
			this.eegPower = value;
		}
		/// <summary>
		/// EEGPOWER is a struct, so this returns a copy. Changing a band on the returned value
		/// leaves the stored reading as it was; pass the edited value back through Set_EEGPoser
		/// instead.
		/// </summary>
		public EEGPOWER Get_EEGPower()
		{
			return this.eegPower;
		}
	}
	//Brain waves are divided into 8 types according to their frequency band, and are included in EEGPOWER.
	public struct EEGPOWER
	{
		//The intensity of the DELTA brain wave obtained by the operation
		public int DELTA;
		//The intensity of THETA brain waves obtained by the operation
		public int THETA;
		//The intensity of LOW_ALPHA brain waves obtained by the operation
		public int LOW_ALPHA;
		//The intensity of HIGH_ALPHA brain waves obtained by the operation
		public int HIGH_ALPHA;
		//The intensity of LOW_BETA's brain waves obtained by the operation
		public int LOW_BETA;
		//The intensity of HIGH_BETA brain waves obtained by the operation
		public int HIGH_BETA;
		//The intensity of LOW_GAMMA brain waves obtained by the operation
		public int LOW_GAMMA;
		//The intensity of MIDDLE_GAMMA brain waves obtained by the operation
		public int MIDDLE_GAMMA;
	}
}
