/*
 * Controls the device volume profiles and a sound alarm. StartSoundAlarm defaults to a duration of
 * -1 and a volume of 50, OnFinish is a settable event handler, and isPlayingSound is a flag.
 */
using System;

namespace com.mivalin.devices.api
{
    public interface IAudioManager
    {
        EventHandler OnFinish { get; set; }
        
        public bool isPlayingSound { get; set; }

        void MinVolume();
        void MaxVolume();
        String getMinVolumeProfile();
        String getMaxVolumeProfile();
        void StartSoundAlarm(int duration = -1, int volume = 50);
        void StopSoundAlarm();
    }
}
