/*
 * Chinese texts for Language, in the same four slots as enLanguage: slot 2 takes a size in MB and
 * slot 3 a speed and a total size.
 */
using System;
using System.Collections.Generic;

namespace Assets.sources.Game.Loading
{
    public class cnLanguage : iLanguage
    {
        private static List<String> textList = new List<string>
        {
            "初始化游戏，请稍后...  ",
            "下载信息",
            "版本更新需要下载资源{0}M",
            "当前下载速度:{0}KB/S 总下载大小{1}MB",
        };

        public string getText(int index)
        {
            return cnLanguage.textList[index];
        }
    }
}
