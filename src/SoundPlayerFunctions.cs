/*
 * Maps game events to fixed sound ids and hands them to SoundHelper. It also loads a track table
 * from a text asset into three static dictionaries. loadTrackInfo clears and refills trackNames,
 * trackLengths and trackLists, so SoundLength returns real lengths only after a load; until then
 * every lookup gets the 1.0 default. The play methods keep no state: background changes go through
 * FadeChangeBackGroundSound and one-shot effects through PlaySound, each with an id chosen by a
 * switch.
 */
using UnityEngine;
using System.Collections.Generic;

using dalbelix.components;

namespace dalbelix 
{
    public class SoundPlayerFunctions
    {

        /// <summary>
        /// Filled only by loadTrackInfo from the file's first section; an id is added here and to
        /// trackLengths together.
        /// </summary>
        public static Dictionary<int, string> trackNames = new Dictionary<int, string>();
        public static Dictionary<int, double> trackLengths = new Dictionary<int, double>();
        /// <summary>
        /// List name to its track ids in file order; ids with no entry in trackNames are not kept.
        /// </summary>
        public static Dictionary<string, List<int>> trackLists = new Dictionary<string, List<int>>();

        public static double SoundLength(int trackId)
        {
            // Unknown ids, including every id before loadTrackInfo has run, get 1.0 instead of an
            // exception; the float literal widens to double.
            return (trackLengths.ContainsKey(trackId)) ? trackLengths[trackId] : 1.0f;
        }

        public static void PlayLoadingTheme()
        {
            SoundHelper.FadeChangeBackGroundSound(48);
        }

        public static void PlaySoundMainBackgroundOnChangeView(dalbelix.controllers.GameMode currState)
        {
            // Only GameMode.Map selects 49; every other mode falls into the else branch and gets
            // 47.
            if (currState == dalbelix.controllers.GameMode.Map)
            {
                SoundHelper.FadeChangeBackGroundSound(49);
            }
            else
            {
                SoundHelper.FadeChangeBackGroundSound(47);
            }
        }

        // Sounds
        public static void PlaySound(int soundId)
        {
            SoundHelper.PlaySound(soundId);
        }

        public static void PlaySoundOnClick(string clickedObjectName)
        {
            // Only ControlCloseButton is special and is routed through PlaySoundOnCloseClick;
            // every other name plays id 0.
            switch (clickedObjectName)
            {  
                case "ControlCloseButton":
                    PlaySoundOnCloseClick();
                    break;

                default:
                    SoundHelper.PlaySound(0);
                    break;
            }
        }

        public static void PlaySoundOnReportOpen(com.synelix.proto.UserReportRecord report)
        {
            // Report types not listed play nothing. In the first group Winner == 1 plays 34 and
            // any other value plays 33; the other two groups ignore Winner.
            switch (report.getType())
            {
                case 9:
                case 10:
                case 2:
                case 26:
                    {
                        PlaySound((report.Winner == 1) ? 34 : 33);
                    }
                    break;

                case 11:
                case 12:
                case 14:
                    {
                        PlaySound(33);
                    }
                    break;

                case 13:
                case 18:
                case 3:
                    {
                        PlaySound(34);
                    }
                    break;
            }
        }
        
        public static void PlaySoundOnCloseClick()
        {
            SoundHelper.PlaySound(50);        
        }

        public static void PlaySoundOnResourcePointClick()
        {
            SoundHelper.PlaySound(35);
        }

        public static void PlaySoundOnCityBuildingClick(int buildingType)
        {
            // Starts at 0, so building types with no case (such as 20, 21, 22, 26, 30 or anything
            // above 32) play id 0, the same id type 10 sets explicitly.
            int sndId = 0;
            switch (buildingType)
            {
                case 1:
                    sndId = 16;
                    break;
                case 2:
                    sndId = 18;
                    break;

                case 3:
                    sndId = 15;
                    break;
                case 4:
                    sndId = 17;
                    break;

                case 5:
                case 19:
                    sndId = 6;
                    break;

                case 6:
                    sndId = 27;
                    break;

                case 7:
                    sndId = 41;
                    break;

                case 8:
                    sndId = 21;
                    break;

                case 9:
                    sndId = 22;
                    break;

                case 10:
                    sndId = 0;
                    break;

				case 11:
					sndId = 29;
					break;
				case 12:
					sndId = 30;
					break;
				case 13:
					sndId = 32;
					break;
				case 14:
					sndId = 26;
					break;
				case 15:
					sndId = 36;
					break;
				case 16:
					sndId = 39;
					break;
				case 17:
					sndId = 20;
					break;
				case 18:
					sndId = 40;
					break;

				case 23:
					sndId = 24;
					break;
				case 24:
					sndId = 25;
					break;
				case 25:
					sndId = 23;
					break;

                case 27:
                    sndId = 13;
                    break;

                case 28:
                    sndId = 31;
                    break;

                case 29:
                    sndId = 19;
                    break;

                case 31:
                    sndId = 14;
                    break;

                case 32:
                    sndId = 28;
                    break;
            }
            SoundHelper.PlaySound(sndId);
        }

        public static void PlayAmbientSounds()
        {          
        }

        /// <summary>
        /// Reads sections split by lines that are exactly ---: section 0 holds id;name;length rows,
        /// section 1 holds name=id;id;... rows, and lines after a second --- are ignored. Returns 0
        /// for a null asset, otherwise the number of tracks loaded.
        /// </summary>
        public static int loadTrackInfo(TextAsset soundsFile)
        {
            if (null == soundsFile)
                return 0;

            // Split the file into individual lines
            string[] lines = soundsFile.text.Split(new char[] { '\n', '\r' });
            if (null == lines)
                return -1;

            // Clearing first makes a reload replace earlier data rather than merge with it.
            trackNames.Clear();
            trackLengths.Clear();
            trackLists.Clear();

            int state = 0;
            char[] csep = new char[] { ';' };
            char[] isep = new char[] { '=' };
            foreach (string line in lines)
            {
                string[] sub;
                // Splitting on both \n and \r turns each CRLF into an extra empty entry, skipped
                // here; a separator with spaces around it is not matched and is treated as a data
                // row.
                if (string.Empty == line)
                    continue;
                if ("---" == line)
                {
                    ++state;
                    continue;
                }

                {
                    switch (state)
                    {
                        case 0:
                            sub = line.Split(csep);
                            // Rows without exactly three fields are dropped. Example: 5;intro;12.5
                            // stores intro and 12.5 under id 5; a length of 0 or one that fails to
                            // parse leaves len at 0 and the row is dropped.
                            if (sub.Length == 3)
                            {
                                int id = -1;
                                string nme = sub[1];
                                double len = 0.0d;
                                
                                int.TryParse(sub[0], out id);
                                // The length is parsed with the invariant culture's number format.
                                double.TryParse(sub[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out len);
                                // A repeated id, or a repeated list name below, makes
                                // Dictionary.Add throw ArgumentException, ending the load with the
                                // maps partly filled.
                                if (id >= 0 && len > 0.0d)
                                {
                                    trackNames.Add(id, nme);
                                    trackLengths.Add(id, len);
                                }
                            }
                            break;
                        case 1:
                            string[] ls = line.Split(isep);
                            // Rows need exactly one =. Example with tracks 5 and 7 loaded:
                            // battle=5;7;99 creates list battle holding 5 then 7, since 99 has no
                            // entry in trackNames.
                            if (ls.Length == 2)
                            {
                                string nm = ls[0];
                                trackLists.Add(nm, new List<int>());
                                sub = ls[1].Split(csep);
                                foreach (string str in sub)
                                {
                                    int id = -1;
                                    int.TryParse(str, out id);
                                    if(trackNames.ContainsKey(id))
                                        trackLists[nm].Add(id);
                                }
                            }
                            break;
                    }
                }
            }

            return trackNames.Count;
        }
    }
}
