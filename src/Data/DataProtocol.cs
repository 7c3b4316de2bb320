/*
 * Carries the radio's tuning record between a DataSetApp and the serial port. DoIt runs a
 * handshake: it enters programming mode, checks the model and sends the password, and on a write
 * it can also set a new one. Then Read or Write moves the record in 16-byte blocks, and End leaves
 * programming mode. Each step sends a frame and blocks in Receive until the answer arrives or the
 * read timeout passes; a timeout becomes an exception that DoIt turns into FAIL. ToRecord and
 * FromRecord convert between DataSetApp and the flat 161-byte layout, while state and eepAddr are
 * updated for another thread to watch.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace AnaCps.Data
{
    /// <summary>
    /// Moves the radio's 161-byte tuning record over the serial port, laid out as in a tune file.
    /// The program sends one frame and waits for its answer (ACK 0x06, NAK 0x15) before the next:
    ///   "PROGRAM"                       -> ACK                  enter programming mode
    ///   'I'                             -> 8 ASCII bytes        the radio's model
    ///   'K' n pwd[n]                    -> ACK, NAK if wrong    password, n 0..6
    ///   'N' n pwd[n]                    -> ACK                  new password (writing only)
    ///   'R' addrHi addrLo n             -> 'W' addrHi addrLo n data[n]
    ///   'W' addrHi addrLo n data[n]     -> ACK
    ///   'E'                             -> ACK                  leave programming mode
    /// Addresses are offsets into the record.
    /// </summary>
    public class DataProtocol
    {
        /// <summary>
        /// Its length, 8, is also how many bytes of the 'I' answer are read, so the model check
        /// compares exactly 8 ASCII bytes.
        /// </summary>
        private const string Model = "ANA-1846";
        /// <summary>
        /// The record holds 100 power bytes (25 entries × 4), then 26 squelch bytes (13 × 2), then
        /// 9 VOX bytes, then 26 bytes of single settings, in the order ToRecord and FromRecord use.
        /// </summary>
        private const int RecordSize = 161;
        /// <summary>
        /// The record is split at this size: blocks start at 0, 16, …, 160, and the last one
        /// carries only 161 − 160 = 1 byte, so there are 11 blocks in all.
        /// </summary>
        private const int BlockSize = 16;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;

        private SerialPort sP;
        private DataSetApp appData;
        private OPT_DIR dir;

        /// <summary>
        /// What a read brought from the radio.
        /// </summary>
        public DataSetApp bufForData = null;

        // Read by the progress thread while DoIt runs.
        public volatile bool flagTransmitting = false;
        public volatile STATE state = STATE.STATE_HANDSHAKE1;
        /// <summary>
        /// Offset of the block in progress; after a full pass it ends at 176, the first value past
        /// 161 that the loop reaches.
        /// </summary>
        public volatile int eepAddr = 0;

        /// <summary>
        /// appData is only read by Write; dir decides whether DoIt reads or writes.
        /// </summary>
        public DataProtocol(SerialPort sP, DataSetApp appData, OPT_DIR dir)
        {
            this.sP = sP;
            this.appData = appData;
            this.dir = dir;
        }

        public PROMPT DoIt()
        {
            flagTransmitting = true;
            try
            {
                // Receive takes its deadline from this value, so each single answer gets up to
                // 2000 ms, not the transfer as a whole.
                sP.ReadTimeout = 2000;
                // Drops bytes left over from an earlier exchange so they are not taken as the
                // answer to PROGRAM.
                sP.DiscardInBuffer();
                PROMPT result = Handshake();
                if (result != PROMPT.SUCCESS)
                    return result;
                return dir == OPT_DIR.DIR_READ ? Read() : Write();
            }
            catch (Exception)
            {
                // No answer in time, or the port went away.
                return PROMPT.FAIL;
            }
            finally
            {
                // Cleared on every exit, whether by success, a refused step or an exception, so a
                // watcher sees the transfer end.
                flagTransmitting = false;
            }
        }

        private PROMPT Handshake()
        {
            state = STATE.STATE_HANDSHAKE1;
            Send(Encoding.ASCII.GetBytes("PROGRAM"));
            state = STATE.STATE_HANDSHAKE2;
            // Only ACK opens programming mode; any other byte means something other than the
            // expected radio answered.
            if (Receive(1)[0] != ACK)
                return PROMPT.ILLEGAL_DATA;

            state = STATE.STATE_HANDSHAKE3;
            Send(new byte[] { (byte)'I' });
            state = STATE.STATE_HANDSHAKE4;
            if (Encoding.ASCII.GetString(Receive(Model.Length)) != Model)
                return PROMPT.ILLEGAL_DATA;

            state = STATE.STATE_HANDSHAKE5;
            // OptPwd goes out as 'K', its length, then its ASCII bytes; an empty password gives
            // the two-byte frame 'K', 0.
            Send(PasswordFrame('K', Frm_Progress.OptPwd));
            state = STATE.STATE_HANDSHAKE6;
            byte answer = Receive(1)[0];
            // NAK is the one answer that means a wrong password; anything else other than ACK
            // counts as illegal data.
            if (answer == NAK)
                return PROMPT.PWD_ERR;
            if (answer != ACK)
                return PROMPT.ILLEGAL_DATA;

            // The password is only changed on a write, and only when FlgPwd is set.
            if (dir == OPT_DIR.DIR_WRITE && Frm_Progress.FlgPwd)
            {
                state = STATE.STATE_HANDSHAKE7;
                Send(PasswordFrame('N', Frm_Progress.newPwd));
                if (Receive(1)[0] != ACK)
                    return PROMPT.ILLEGAL_DATA;
            }
            return PROMPT.SUCCESS;
        }

        private PROMPT Read()
        {
            byte[] record = new byte[RecordSize];
            for (eepAddr = 0; eepAddr < RecordSize; eepAddr += BlockSize)
            {
                state = STATE.STATE_READ1;
                // For eepAddr 160 this gives 'R', 0, 160, 1.
                byte[] header = BlockHeader('R');
                Send(header);
                state = STATE.STATE_READ2;
                // The radio echoes the request header with 'W' in place of 'R', so the same array,
                // altered, is the expected answer; a wrong address or length ends the read.
                header[0] = (byte)'W';
                if (!Receive(header.Length).SequenceEqual(header))
                    return PROMPT.ILLEGAL_DATA;
                state = STATE.STATE_READ3;
                // header[3] is the block length, so the data lands at its own offset in the
                // record.
                Receive(header[3]).CopyTo(record, eepAddr);
            }

            state = STATE.STATE_READ4;
            if (!End())
                return PROMPT.ILLEGAL_DATA;
            // bufForData is set only after 'E' is acknowledged, so a failed read leaves it as it
            // was.
            bufForData = FromRecord(record);
            state = STATE.STATE_READ5;
            return PROMPT.SUCCESS;
        }

        private PROMPT Write()
        {
            byte[] record = ToRecord(appData);
            for (eepAddr = 0; eepAddr < RecordSize; eepAddr += BlockSize)
            {
                state = STATE.STATE_WRITE1;
                byte[] header = BlockHeader('W');
                // One frame: the 4-byte header followed by as many record bytes as its length byte
                // announces.
                Send(header.Concat(record.Skip(eepAddr).Take(header[3])).ToArray());
                state = STATE.STATE_WRITE2;
                // Each block must be acknowledged before the next one is sent; any other answer
                // stops the write, and the blocks already sent stay stored.
                if (Receive(1)[0] != ACK)
                    return PROMPT.ILLEGAL_DATA;
            }

            state = STATE.STATE_WRITE3;
            if (!End())
                return PROMPT.ILLEGAL_DATA;
            state = STATE.STATE_WRITE4;
            return PROMPT.SUCCESS;
        }

        private bool End()
        {
            Send(new byte[] { (byte)'E' });
            return Receive(1)[0] == ACK;
        }

        private byte[] BlockHeader(char command)
        {
            // Clamps the last block: at eepAddr 160 the length is min(16, 1) = 1.
            int length = Math.Min(BlockSize, RecordSize - eepAddr);
            // The address goes high byte first; for offsets below 256 the high byte is 0.
            return new byte[] { (byte)command, (byte)(eepAddr >> 8), (byte)eepAddr, (byte)length };
        }

        private static byte[] PasswordFrame(char command, string password)
        {
            byte[] pwd = Encoding.ASCII.GetBytes(password);
            // For example, 'K' with "1234" gives 'K', 4, then the four digit characters.
            return new byte[] { (byte)command, (byte)pwd.Length }.Concat(pwd).ToArray();
        }

        private void Send(byte[] frame)
        {
            sP.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Waits at most ReadTimeout for the answer. Mono's own wait in SerialPort.Read starts
        /// over whenever a signal interrupts it, as the garbage collector's do while the progress
        /// thread runs, so the time is kept here.
        /// </summary>
        private byte[] Receive(int count)
        {
            byte[] buf = new byte[count];
            DateTime deadline = DateTime.Now.AddMilliseconds(sP.ReadTimeout);
            for (int got = 0; got < count; )
            {
                // Reads only what is already buffered, and the loop gathers partial chunks until
                // count bytes are in; polling every millisecond keeps the deadline under this
                // method's control.
                if (sP.BytesToRead > 0)
                    got += sP.Read(buf, got, count - got);
                else if (DateTime.Now > deadline)
                    throw new TimeoutException();
                else
                    Thread.Sleep(1);
            }
            return buf;
        }

        /// <summary>
        /// The record's layout is the tune file's, see Frm_Progress_Load.
        /// </summary>
        private static byte[] ToRecord(DataSetApp data)
        {
            Dat1846Info s = data.data1846S;
            // The order must match FromRecord byte for byte. MixFreqN and MixFreqW take two bytes
            // each, low then high, and the final Select keeps the low 8 bits of each value, so
            // 0x1234 becomes 0x34, 0x12.
            return data.dataPowerInfor
                .SelectMany(p => new[] { p.Low3Pow, p.High3Pow, p.Low4Pow, p.High4Pow })
                .Concat(data.dataSqlInfor.SelectMany(q => new[] { q.Sql1Narrow, q.Sql1Wide }))
                .Concat(Enumerable.Range(0, 9).Select(s.GetVoxLvVal))
                .Concat(new[] { s.MixFreqN, s.MixFreqN >> 8, s.MixFreqW, s.MixFreqW >> 8,
                    s.TxPow, s.MicTune, s.MicDig, s.MicAna, s.VoiCode, s.DtmfCode,
                    s.DcsN, s.DcsW, s.CtcssN, s.CtcssW,
                    s.Noise1HW, s.Noise1LW, s.Noise1HN, s.Noise1LN,
                    s.Noise2HW, s.Noise2LW, s.Noise2HN, s.Noise2LN,
                    s.Rssi3HW, s.Rssi3LW, s.Rssi3HN, s.Rssi3LN })
                .Select(v => (byte)v)
                .ToArray();
        }

        private static DataSetApp FromRecord(byte[] record)
        {
            // A fresh DataSetApp already has all its entries, so only their values are filled in.
            DataSetApp data = new DataSetApp();
            // a walks the record from offset 0 and reaches 161 after the last field.
            int a = 0;
            foreach (DatPowerInfo p in data.dataPowerInfor)
            {
                p.Low3Pow = record[a++];
                p.High3Pow = record[a++];
                p.Low4Pow = record[a++];
                p.High4Pow = record[a++];
            }
            foreach (DatSqlInfo q in data.dataSqlInfor)
            {
                q.Sql1Narrow = record[a++];
                q.Sql1Wide = record[a++];
            }
            Dat1846Info s = data.data1846S;
            for (int i = 0; i < 9; i++)
                s.SetVoxLvVal(i, record[a++]);
            // C# evaluates operands left to right, so the first a++ reads the low byte and the
            // second the high byte: bytes 0x34, 0x12 give 0x1234.
            s.MixFreqN = record[a++] + (record[a++] << 8);
            s.MixFreqW = record[a++] + (record[a++] << 8);
            s.TxPow = record[a++];
            s.MicTune = record[a++];
            s.MicDig = record[a++];
            s.MicAna = record[a++];
            s.VoiCode = record[a++];
            s.DtmfCode = record[a++];
            s.DcsN = record[a++];
            s.DcsW = record[a++];
            s.CtcssN = record[a++];
            s.CtcssW = record[a++];
            s.Noise1HW = record[a++];
            s.Noise1LW = record[a++];
            s.Noise1HN = record[a++];
            s.Noise1LN = record[a++];
            s.Noise2HW = record[a++];
            s.Noise2LW = record[a++];
            s.Noise2HN = record[a++];
            s.Noise2LN = record[a++];
            s.Rssi3HW = record[a++];
            s.Rssi3LW = record[a++];
            s.Rssi3HN = record[a++];
            s.Rssi3LN = record[a++];
            return data;
        }
    }
}
