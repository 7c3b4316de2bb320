/*
 * Holds one set of integer settings with built-in defaults, plus the enums for result codes,
 * protocol states, subaudio type and transfer direction. Dat1846Info exposes each value through a
 * plain property with no range checks. The one exception is a nine-entry array reached only
 * through the index-based get and set methods. Since the class is serializable, its private fields
 * are what gets stored and restored.
 */
using System;

namespace AnaCps.Data
{
    /// <summary>
    /// Runtime serialization stores the private fields, so renaming or retyping one changes the
    /// stored form that older data was written in.
    /// </summary>
    [Serializable]
    public class Dat1846Info
    {
        /// <summary>
        /// These initializers are the defaults a new instance carries until a setter runs.
        /// </summary>
        private int micAna = 16;
        private int micDig = 45;
        private int micTune =8;

        private int txPow = 8;
        private int mixFreqW = 47;
        private int mixFreqN = 47;
        private int ctcssW = 13;
        private int ctcssN = 13;
        private int dcsW = 13;
        private int dcsN = 13;
        private int dtmfCode = 45;
        private int voiCode = 15;

        /// <summary>
        /// The twelve noise and rssi values pair an H and an L field under W and N suffixes, and
        /// all start at zero.
        /// </summary>
        private int noise1HW = 0;
        private int noise1LW = 0;
        private int noise2HW = 0;
        private int noise2LW = 0;
        private int rssi3HW = 0;
        private int rssi3LW = 0;
        private int noise1HN = 0;
        private int noise1LN = 0;
        private int noise2HN = 0;
        private int noise2LN = 0;
        private int rssi3HN = 0;
        private int rssi3LN = 0;

        private int jmpcode = 0;
        /// <summary>
        /// Holds exactly nine entries. Indexes 0 to 4 start at 0, and indexes 5 to 8 start at 5 to
        /// 8.
        /// </summary>
        private int[] voxLvVal = { 0,0,0,0,0,5,6,7,8 };
        /// <summary>
        /// Each property stores any int it is given unchanged, so range checks, if any, must happen
        /// in the caller.
        /// </summary>
        public int MicAna
        {
            get { return micAna; }
            set { micAna = value; }
        }
        public int MicDig
        {
            get { return micDig; }
            set { micDig = value; }
        }
        public int MicTune
        {
            get { return micTune; }
            set { micTune = value; }
        }
        public int TxPow
        {
            get { return txPow; }
            set { txPow = value; }
        }
        public int MixFreqW
        {
            get { return mixFreqW; }
            set { mixFreqW = value; }
        }
        public int MixFreqN
        {
            get { return mixFreqN; }
            set { mixFreqN = value; }
        }
        public int CtcssW
        {
            get { return ctcssW; }
            set { ctcssW = value; }
        }
        public int CtcssN
        {
            get { return ctcssN; }
            set { ctcssN = value; }
        }
        public int DcsW
        {
            get { return dcsW; }
            set { dcsW = value; }
        }
        public int DcsN
        {
            get { return dcsN; }
            set { dcsN = value; }
        }
        public int DtmfCode
        {
            get { return dtmfCode; }
            set { dtmfCode = value; }
        }
        public int VoiCode
        {
            get { return voiCode; }
            set { voiCode = value; }
        }
        public int Noise1HW
        {
            get { return noise1HW; }
            set { noise1HW = value; }
        }
        public int Noise1LW
        {
            get { return noise1LW; }
            set { noise1LW = value; }
        }
        public int Noise2HW
        {
            get { return noise2HW; }
            set { noise2HW = value; }
        }
        public int Noise2LW
        {
            get { return noise2LW; }
            set { noise2LW = value; }
        }
        public int Rssi3HW
        {
            get { return rssi3HW; }
            set { rssi3HW = value; }
        }
        public int Rssi3LW
        {
            get { return rssi3LW; }
            set { rssi3LW = value; }
        }
        public int Noise1HN
        {
            get { return noise1HN; }
            set { noise1HN = value; }
        }
        public int Noise1LN
        {
            get { return noise1LN; }
            set { noise1LN = value; }
        }
        public int Noise2HN
        {
            get { return noise2HN; }
            set { noise2HN = value; }
        }
        public int Noise2LN
        {
            get { return noise2LN; }
            set { noise2LN = value; }
        }
        public int Rssi3HN
        {
            get { return rssi3HN; }
            set { rssi3HN = value; }
        }
        public int Rssi3LN
        {
            get { return rssi3LN; }
            set { rssi3LN = value; }
        }
        /// <summary>
        /// Writes straight into the array, so an Idx outside 0 to 8 throws IndexOutOfRangeException
        /// and leaves the array unchanged.
        /// </summary>
        public void SetVoxLvVal(int Idx, int val)
        {
            voxLvVal[Idx] = val;
        }
        /// <summary>
        /// On a fresh instance, GetVoxLvVal(6) returns 6 and GetVoxLvVal(2) returns 0. Idx must
        /// also lie in 0 to 8.
        /// </summary>
        public int GetVoxLvVal(int Idx)
        {
            return (voxLvVal[Idx]);
        }
        public int Jmpcode
        {
            get { return jmpcode; }
            set { jmpcode = value; }
        }
    }
    /// <summary>
    /// Members take 0 to 3 in order, so SUCCESS alone is pinned to 0.
    /// </summary>
    public enum PROMPT
    {
        SUCCESS = 0,
        ILLEGAL_DATA,
        PWD_ERR,
        FAIL
    }
    /// <summary>
    /// States number consecutively from 0: the handshake states take 0 to 6, the read states 7 to
    /// 11, and the write states 12 to 15. Inserting a member shifts every later value.
    /// </summary>
    public enum STATE
    {
        STATE_HANDSHAKE1 = 0,
        STATE_HANDSHAKE2,
        STATE_HANDSHAKE3,
        STATE_HANDSHAKE4,
        STATE_HANDSHAKE5,
        STATE_HANDSHAKE6,
        STATE_HANDSHAKE7,

        STATE_READ1,
        STATE_READ2,
        STATE_READ3,
        STATE_READ4,
        STATE_READ5,

        STATE_WRITE1,
        STATE_WRITE2,
        STATE_WRITE3,
        STATE_WRITE4,
    }
    /// <summary>
    /// Has no access modifier, so it is internal and visible only inside this assembly.
    /// </summary>
    enum SUBAUDIO_TYPE
    {
        CTCSS = 0,
        CDCSS = 1
    }
    /// <summary>
    /// DIR_READ is 0 and DIR_WRITE follows as 1.
    /// </summary>
    public enum OPT_DIR
    {
        DIR_READ = 0,
        DIR_WRITE
    }
}
