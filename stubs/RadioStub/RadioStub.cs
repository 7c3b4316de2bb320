// Stand-in for the radio, not the device itself: it answers DataProtocol's frames (see the comment
// at the top of src/Data/DataProtocol.cs) on its end of a pseudo-terminal pair. Its memory, the
// 161-byte tuning record, lives in MEMORYFILE (a missing file starts as zeros) and is saved after
// each write. With a PASSWORD it refuses any other; MODEL is the identification it answers.
// Usage: mono RadioStub.exe PORT MEMORYFILE [PASSWORD [MODEL]]
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;

static class RadioStub
{
    const byte ACK = 0x06;
    const byte NAK = 0x15;
    static SerialPort port;

    static void Main(string[] args)
    {
        string memoryFile = args[1];
        string password = args.Length > 2 ? args[2] : "";
        string model = args.Length > 3 ? args[3] : "ANA-1846";
        byte[] memory = new byte[161];
        if (File.Exists(memoryFile))
            File.ReadAllBytes(memoryFile).Take(memory.Length).ToArray().CopyTo(memory, 0);

        port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.Two);
        port.Open();
        Console.WriteLine("radio stand-in ready on " + args[0]);
        bool programming = false, unlocked = false;
        while (true)
        {
            // Wait as long as it takes for a command; the rest of a frame follows at once, and a
            // frame cut short (the program closed the port) is dropped.
            port.ReadTimeout = SerialPort.InfiniteTimeout;
            int command = port.ReadByte();
            port.ReadTimeout = 1000;
            try
            {
                if (command == 'P' && Encoding.ASCII.GetString(Receive(6)) == "ROGRAM")
                {
                    programming = true;
                    unlocked = false;
                    Send(ACK);
                }
                else if (!programming)
                    continue;
                else if (command == 'I')
                    Send(Encoding.ASCII.GetBytes(model.PadRight(8).Substring(0, 8)));
                else if (command == 'K')
                {
                    string given = Encoding.ASCII.GetString(Receive(Receive(1)[0]));
                    unlocked = password == "" || given == password;
                    Send(unlocked ? ACK : NAK);
                }
                else if (command == 'N' && unlocked)
                {
                    password = Encoding.ASCII.GetString(Receive(Receive(1)[0]));
                    Send(ACK);
                }
                else if ((command == 'R' || command == 'W') && unlocked)
                {
                    byte[] header = Receive(3);
                    int address = (header[0] << 8) + header[1], length = header[2];
                    if (address + length > memory.Length)
                        Send(NAK);
                    else if (command == 'R')
                        Send(new byte[] { (byte)'W' }.Concat(header).Concat(memory.Skip(address).Take(length)).ToArray());
                    else
                    {
                        Receive(length).CopyTo(memory, address);
                        File.WriteAllBytes(memoryFile, memory);
                        Send(ACK);
                    }
                }
                else if (command == 'E')
                {
                    programming = unlocked = false;
                    Send(ACK);
                }
                else
                    Send(NAK);
            }
            catch (TimeoutException)
            {
            }
        }
    }

    static byte[] Receive(int count)
    {
        byte[] buf = new byte[count];
        for (int got = 0; got < count; )
            got += port.Read(buf, got, count - got);
        return buf;
    }

    static void Send(params byte[] frame)
    {
        port.Write(frame, 0, frame.Length);
    }
}
