using System;

namespace AnaCps.Data
{
    /// <summary>
    /// Power levels of one of the 25 power entries.
    /// </summary>
    [Serializable]
    public class DatPowerInfo
    {
        public int Low3Pow { get; set; }
        public int High3Pow { get; set; }
        public int Low4Pow { get; set; }
        public int High4Pow { get; set; }
    }

    /// <summary>
    /// Squelch levels of one of the 13 squelch entries.
    /// </summary>
    [Serializable]
    public class DatSqlInfo
    {
        public int Sql1Narrow { get; set; }
        public int Sql1Wide { get; set; }
    }

    /// <summary>
    /// All tuning values of one radio: what is read from it, loaded from a tune file and written
    /// back. Every entry exists from the start.
    /// </summary>
    [Serializable]
    public class DataSetApp
    {
        public DatPowerInfo[] dataPowerInfor = new DatPowerInfo[25];
        public DatSqlInfo[] dataSqlInfor = new DatSqlInfo[13];
        public Dat1846Info data1846S = new Dat1846Info();

        public DataSetApp()
        {
            for (int i = 0; i < dataPowerInfor.Length; i++)
                dataPowerInfor[i] = new DatPowerInfo();
            for (int i = 0; i < dataSqlInfor.Length; i++)
                dataSqlInfor[i] = new DatSqlInfo();
        }
    }
}
