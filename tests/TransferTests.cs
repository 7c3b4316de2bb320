/*
 * Integration tests that run the real Frm_Progress dialog against RadioStub over a socat
 * pseudo-terminal pair. Each test gets its own temporary directory and pty pair, and where needed
 * a RadioStub process started with a password or model. Run opens the dialog on an STA thread,
 * presses Start from a WinForms timer, closes any message boxes and records what was shown.
 * Assertions then check the dialog result, the progress text, appData fields against record
 * offsets, or the memory file RadioStub saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AnaCps;
using AnaCps.Data;
using AnaCPS;
using Xunit;

/// <summary>
/// Drives Frm_Progress as FormMain does, against the radio stand-in on a socat pty pair: the
/// program opens one end, the stand-in the other.
/// </summary>
public class TransferTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh directory and pty
    /// pair.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "anacps-" + Guid.NewGuid().ToString("N"));
    private readonly Process socat;
    private Process radio;
    private string Port { get { return Path.Combine(dir, "program"); } }
    private string Memory { get { return Path.Combine(dir, "memory.bin"); } }

    public TransferTests()
    {
        Directory.CreateDirectory(dir);
        // Two linked pty ends: "program" for the dialog and "radio" for RadioStub; bytes written
        // to one come out of the other.
        socat = Process.Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + Path.Combine(dir, "radio"));
        // Waits up to 50 × 100 ms = 5 s for socat to create the link.
        for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "radio")); i++)
            Thread.Sleep(100);
        // These statics survive between tests, so each test starts with English and no tune file.
        FormMain.lang = "English";
        Frm_TunePath.TunePath = "";
    }

    public void Dispose()
    {
        // radio is still null in tests that never start it.
        foreach (Process p in new[] { radio, socat }.Where(p => p != null && !p.HasExited))
            p.Kill();
        Directory.Delete(dir, true);
    }

    private void StartRadio(string arguments = "")
    {
        // Extra arguments follow the memory file: "1234" is a password, and "\"\" OTHER-01" gives
        // an empty password and the model OTHER-01.
        ProcessStartInfo info = new ProcessStartInfo("mono",
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RadioStub.exe") + " " + Path.Combine(dir, "radio") + " " + Memory + " " + arguments);
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        radio = Process.Start(info);
        // Blocks until RadioStub prints its ready line, so its end of the pty is open before the
        // dialog sends anything.
        Assert.StartsWith("radio stand-in ready", radio.StandardOutput.ReadLine());
    }

    private static T Field<T>(Frm_Progress form, string name)
    {
        // Reads private controls such as Btn_Start and lab_progress by reflection.
        return (T)typeof(Frm_Progress).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    private static byte[] Record(int seed)
    {
        // Byte i is i × 7 + seed, wrapped to 8 bits; with seed 3, offset 100 holds 703 mod 256 =
        // 191, so neighbouring fields hold different values.
        return Enumerable.Range(0, 161).Select(i => (byte)(i * 7 + seed)).ToArray();
    }

    /// <summary>
    /// What the user sees after pressing Start: the dialog's result, its progress text and the
    /// captions of the message boxes it showed, each closed as the user would.
    /// </summary>
    private class Outcome
    {
        public DialogResult Result;
        public string Progress;
        public string Boxes = "";
        public Frm_Progress Form;
    }

    private Outcome Run(string title, DataSetApp data, string pwd = "", string newPwd = null, int closeAfterMs = 0)
    {
        Outcome outcome = new Outcome();
        // The dialog needs its own STA thread with a message loop, while the test thread only
        // waits on it.
        Thread ui = new Thread(() =>
        {
            Frm_Progress form = new Frm_Progress(data);
            form.portName = Port;
            form.Text = title;
            Frm_Progress.OptPwd = pwd;
            Frm_Progress.FlgPwd = newPwd != null;
            Frm_Progress.newPwd = newPwd ?? "";
            Button start = Field<Button>(form, "Btn_Start");
            Stopwatch clock = new Stopwatch();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Every open form except the dialog counts as a message box: its caption is
                // logged, then it is closed.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                {
                    outcome.Boxes += box.Text + ";";
                    box.Close();
                }
                // The first tick presses Start; later ticks close the dialog once Start is enabled
                // again or once closeAfterMs has passed.
                if (!clock.IsRunning)
                {
                    clock.Start();
                    // Clicked from the message loop, so that this timer ticks again in the
                    // modal loop of a message box that the click shows.
                    form.BeginInvoke((Action)start.PerformClick);
                }
                else if (start.Enabled || (closeAfterMs > 0 && clock.ElapsedMilliseconds > closeAfterMs))
                    form.Close();
            };
            form.Shown += (s, e) => timer.Start();
            outcome.Result = form.ShowDialog();
            timer.Dispose();
            outcome.Progress = Field<Label>(form, "lab_progress").Text;
            outcome.Form = form;
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        // 30 s bounds a dialog that never closes.
        Assert.True(ui.Join(30000), "the dialog did not close");
        return outcome;
    }

    [Fact]
    public void ReadBringsTheRadiosRecordIntoAppData()
    {
        byte[] record = Record(3);
        File.WriteAllBytes(Memory, record);
        StartRadio();

        Outcome read = Run("Read", new DataSetApp());

        Assert.Equal(DialogResult.OK, read.Result);
        DataSetApp got = read.Form.appData;
        // Offsets follow the layout: 0 and 99 are the first and last power bytes, 100 and 125 the
        // squelch bytes, 134 the last VOX level, 135–136 MixFreqN low and high, 139 TxPow and 160
        // the last byte.
        Assert.Equal(record[0], got.dataPowerInfor[0].Low3Pow);
        Assert.Equal(record[99], got.dataPowerInfor[24].High4Pow);
        Assert.Equal(record[100], got.dataSqlInfor[0].Sql1Narrow);
        Assert.Equal(record[125], got.dataSqlInfor[12].Sql1Wide);
        Assert.Equal(record[134], got.data1846S.GetVoxLvVal(8));
        Assert.Equal(record[135] + (record[136] << 8), got.data1846S.MixFreqN);
        Assert.Equal(record[139], got.data1846S.TxPow);
        Assert.Equal(record[160], got.data1846S.Rssi3LN);
    }

    [Fact]
    public void WriteSendsTheTuneFileToTheRadio()
    {
        string tuneFile = Path.Combine(dir, "tune.bin");
        File.WriteAllBytes(tuneFile, Record(5));
        Frm_TunePath.TunePath = tuneFile;
        StartRadio();

        Outcome write = Run("Write", new DataSetApp());

        Assert.Equal("Success!", write.Progress);
        // Exactly one message box, captioned Tip, is shown.
        Assert.Equal("Tip;", write.Boxes);
        // RadioStub saves each written block, so its memory file ends up equal to the tune file.
        Assert.Equal(Record(5), File.ReadAllBytes(Memory));

        // An empty tune file loads nothing, so the flag from the write above must not stay.
        File.WriteAllBytes(tuneFile, new byte[0]);
        Assert.Equal("Success!", Run("Write", new DataSetApp()).Progress);
        Assert.False(Frm_Progress.FlgSet);
    }

    [Fact]
    public void WriteWithAMissingTuneFileSendsAppDataAsItIs()
    {
        Frm_TunePath.TunePath = Path.Combine(dir, "missing.bin");
        StartRadio();
        DataSetApp data = new DataSetApp();

        Assert.Equal("Success!", Run("Write", data).Progress);

        Assert.False(Frm_Progress.FlgSet);
        // With no tune file loaded the data is written unchanged; offset 141 holds MicDig.
        Assert.Equal(data.data1846S.MicDig, File.ReadAllBytes(Memory)[141]);
    }

    [Fact]
    public void NewPasswordReplacesTheRadiosPassword()
    {
        StartRadio("1234");

        Assert.Equal("Success!", Run("Write", new DataSetApp(), "1234", "5678").Progress);

        // After the 'N' frame, the old password gets NAK.
        Assert.Equal("Password Wrong!", Run("Read", new DataSetApp(), "1234").Progress);
        Assert.Equal(DialogResult.OK, Run("Read", new DataSetApp(), "5678").Result);
    }

    [Fact]
    public void ResultsThatAreNotSuccess()
    {
        // Nobody on the other end: no answer.
        Assert.Equal("Failure!", Run("Read", new DataSetApp()).Progress);

        StartRadio("123456");
        // RadioStub requires 123456 while the dialog sends an empty password, so it answers NAK.
        Assert.Equal("Password Wrong!", Run("Read", new DataSetApp()).Progress);
        // Killed so that the next RadioStub can open the radio end.
        radio.Kill();

        // The empty password passes, but the model OTHER-01 fails the identification check.
        StartRadio("\"\" OTHER-01");
        Assert.Equal("Illeage Data!", Run("Read", new DataSetApp()).Progress);

        // A port that can't be opened: the message box, then both buttons again.
        File.Delete(Port);
        // With the link deleted the port can't be opened: one box with an empty caption is shown
        // and the progress text stays empty.
        Outcome closed = Run("Read", new DataSetApp());
        Assert.Equal(";", closed.Boxes);
        Assert.Equal("", closed.Progress);
    }

    [Fact]
    public void ClosingDuringATransferFreesThePort()
    {
        // No RadioStub runs, so the dialog is closed after 500 ms while it is still waiting for an
        // answer.
        Outcome cancelled = Run("Read", new DataSetApp(), closeAfterMs: 500);
        Assert.Equal(DialogResult.Cancel, cancelled.Result);

        StartRadio();
        // A read right afterwards succeeds on the same port name.
        Assert.Equal(DialogResult.OK, Run("Read", new DataSetApp()).Result);
    }
}
