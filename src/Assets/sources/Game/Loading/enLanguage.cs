/*
 * English texts for Language. Slot 2 is formatted with the megabytes to download and slot 3 with
 * the KB/s speed and total MB; an index outside 0 to 3 makes the list indexer throw.
 */
using System;
using System.Collections.Generic;

namespace Assets.sources.Game.Loading
{
    public class enLanguage : iLanguage
    {
        private static List<String> textList = new List<string>
        {
            "Initializing, please wait...",
            "Download Info",
            "You must download {0}M resources to update to the newest version.",
            "Downloading speed:{0}KB/S Total download size{1}MB",
        };

        public string getText(int index)
        {
            return enLanguage.textList[index];
        }
    }
}
