// Stand-in for Plugin.NFC: the NFC reader of the device. This machine has none, so the reader is
// present as a service but reports NFC as unavailable and switched off, and never finds a tag.
namespace Plugin.NFC
{
    public delegate void TagDiscoveredEventHandler(ITagInfo tagInfo, bool format);

    public delegate void NdefMessageReceivedEventHandler(ITagInfo tagInfo);

    public interface ITagInfo
    {
        string SerialNumber { get; }
    }

    public interface INFC
    {
        bool IsAvailable { get; }
        bool IsEnabled { get; }

        event TagDiscoveredEventHandler OnTagDiscovered;
        event NdefMessageReceivedEventHandler OnMessageReceived;

        void StartListening();
        void StopListening();
    }

    public static class CrossNFC
    {
        public static bool IsSupported => true;

        public static INFC Current { get; } = new NoNfcReader();
    }

    class NoNfcReader : INFC
    {
        public bool IsAvailable => false;
        public bool IsEnabled => false;

        public event TagDiscoveredEventHandler OnTagDiscovered { add { } remove { } }
        public event NdefMessageReceivedEventHandler OnMessageReceived { add { } remove { } }

        public void StartListening()
        {
        }

        public void StopListening()
        {
        }
    }
}
