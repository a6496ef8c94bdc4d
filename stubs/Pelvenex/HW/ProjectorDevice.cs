// Stand-in for a DLP projector and its USB link (a device, not rebuilt here): it lists one
// projector of the asked type, keeps the parameters that Invalidate applies and the state of
// its pattern sequence, and logs each step through Logger.
using System.Collections.Generic;

namespace Pelvenex.HW
{
    public enum ProjectorType
    {
        DMD4500
    }

    public enum TriggerMode
    {
        Internal,
        External
    }

    public class DeviceInfo
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal DeviceInfo(string name, string path)
        {
            values["Name"] = name;
            values["Path"] = path;
        }

        public string GetString(string key)
        {
            return values[key];
        }
    }

    public class ProjectorDevice
    {
        readonly ProjectorType type;
        string applied;
        bool sequenceRunning;

        /// <summary>
        /// Exposure of one pattern, in microseconds.
        /// </summary>
        public int Exposure { get; set; }

        /// <summary>
        /// Period of one frame, in microseconds.
        /// </summary>
        public int FramePeriod { get; set; }

        public int PatternCount { get; set; }

        public TriggerMode TriggerMode { get; set; }

        public byte RedCurrent { get; set; }
        public byte GreenCurrent { get; set; }
        public byte BlueCurrent { get; set; }

        public ProjectorDevice(ProjectorType type)
        {
            this.type = type;
            SetDefaults();
        }

        public bool IsConnected { get; private set; }

        public DeviceInfo[] GetDevices()
        {
            return new[] { new DeviceInfo(type.ToString() + " stand-in", "stand-in:" + type.ToString() + "/0") };
        }

        /// <summary>
        /// True for a device that GetDevices lists, false for any other.
        /// </summary>
        public bool Connect(DeviceInfo info)
        {
            IsConnected = false;
            foreach (DeviceInfo d in GetDevices())
                if (d.GetString("Path") == info.GetString("Path")) IsConnected = true;
            Logger.Info(IsConnected ? "Projector connected: " + info.GetString("Path") : "No such projector: " + info.GetString("Path"));
            return IsConnected;
        }

        /// <summary>
        /// The parameters back to their defaults, applied, and the sequence stopped.
        /// </summary>
        public void Reset()
        {
            SetDefaults();
            sequenceRunning = false;
            applied = Describe();
            Logger.Info("Projector reset: " + applied);
        }

        /// <summary>
        /// Applies the edited parameters to the device.
        /// </summary>
        public void Invalidate()
        {
            applied = Describe();
            Logger.Info("Projector parameters applied: " + applied);
        }

        public void StartPatternSequence()
        {
            sequenceRunning = true;
            Logger.Info("Pattern sequence running: " + sequenceRunning + " (" + applied + ")");
        }

        public void StopPatternSequence()
        {
            sequenceRunning = false;
            Logger.Info("Pattern sequence running: " + sequenceRunning);
        }

        void SetDefaults()
        {
            Exposure = 16667;
            FramePeriod = 16667;
            PatternCount = 1;
            TriggerMode = TriggerMode.Internal;
            RedCurrent = 104;
            GreenCurrent = 135;
            BlueCurrent = 130;
        }

        string Describe()
        {
            return "exposure " + Exposure + " us, frame period " + FramePeriod + " us, " + PatternCount + " patterns, trigger "
                + TriggerMode + ", LED currents " + RedCurrent + "/" + GreenCurrent + "/" + BlueCurrent;
        }
    }
}
