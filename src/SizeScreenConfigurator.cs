/*
 * Picks a screen profile from a fixed table by screen size and stores it in the static ScreenInfo,
 * which other code, such as the line animations, reads for the background size. SetScreenInfo
 * turns the size so its first component is the larger one. It then takes the largest profile whose
 * MinSize fits and, for a tall screen, turns the chosen sizes back. ScreenInfo holds default
 * values until SetScreenInfo has run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Sources.Scripts
{
    public class SizeScreenConfigurator
    {
        /// <summary>
        /// One profile. MinSize is the lower bound matched against the screen, SizeBg is the
        /// background size other code scales by, and ScaleSize is a fraction. SetScreenInfo never
        /// checks MaxSize.
        /// </summary>
        [System.Serializable]
        public struct SizeScreenInfo
        {
            public string Name;
            public string Path;
            public Vector3 MinSize;
            public Vector3 MaxSize;
            public Vector3 SizeBg;
            public float ScaleSize;
        }

        public static SizeScreenInfo ScreenInfo;

        /// <summary>
        /// Profiles are listed by rising MinSize, and the backward scan in SetScreenInfo relies on
        /// this order to pick the largest profile that fits.
        /// </summary>
        private static List<SizeScreenInfo> AndroidSize = new List<SizeScreenInfo>()
        {
            new SizeScreenInfo
            {
                // In each entry the f suffix makes the ScaleSize division floating-point, so
                // 33/100f is 0.33; integer division would give 0.
                Name = "Low",
                Path = @"Design/01_Standard/",
                MinSize = new Vector2(480, 320),
                MaxSize = new Vector2(800, 480),
                SizeBg = new Vector2(960, 540),
                ScaleSize = 33/100f,
            },
            new SizeScreenInfo
            {
                Name = "Standart",
                Path = @"Design/01_Standard/",
                MinSize = new Vector2(800, 480),
                MaxSize = new Vector2(960,600),
                SizeBg = new Vector2(960, 540),
                ScaleSize = 33/100f,
            },
            new SizeScreenInfo
            {
                Name = "Medium",
                Path = @"Design/02_Medium/",
                MinSize = new Vector2(960, 600),
                MaxSize = new Vector2(1280,720),
                SizeBg = new Vector2(1136, 768),
                ScaleSize = 40/100f,
            },
            new SizeScreenInfo
            {
                Name = "HD",
                Path = @"Design/03_HD/",
                MinSize = new Vector2(1280, 720),
                MaxSize = new Vector2(1920, 1080),
                SizeBg = new Vector2(1334, 800),
                ScaleSize = 50/100f,
            },
            new SizeScreenInfo
            {
                Name = "FullHD",
                Path = @"Design/04_FullHD/",
                MinSize = new Vector2(1920, 1080),
                MaxSize = new Vector2(2560, 1440),
                SizeBg = new Vector2(1920, 1200),
                ScaleSize = 80/100f,
            },
            new SizeScreenInfo
            {
                Name = "Large",
                Path = @"Design/07_Large/",
                MinSize = new Vector2(2560, 1440),
                MaxSize = new Vector2(2560, 1600),
                SizeBg = new Vector2(2560, 1600),
                ScaleSize = 100/100f,
            }
        };

        /// <summary>
        /// Same layout as AndroidSize, plus two fixed-size profiles whose MinSize and MaxSize are
        /// equal. Its FullHD background is 1920x1080 rather than 1920x1200. SetScreenInfo reads
        /// AndroidSize.
        /// </summary>
        private static List<SizeScreenInfo> IosSize = new List<SizeScreenInfo>()
        {
            new SizeScreenInfo
            {
                Name = "Low",
                Path = @"Design/01_Standard/",
                MinSize = new Vector2(480, 320),
                MaxSize = new Vector2(800, 480),
                SizeBg = new Vector2(960, 540),
                ScaleSize = 33/100f,
            },
            new SizeScreenInfo
            {
                Name = "Standart",
                Path = @"Design/01_Standard/",
                MinSize = new Vector2(800, 480),
                MaxSize = new Vector2(960,600),
                SizeBg = new Vector2(960, 540),
                ScaleSize = 33/100f,
            },
            new SizeScreenInfo
            {
                Name = "Medium",
                Path = @"Design/02_Medium/",
                MinSize = new Vector2(960, 600),
                MaxSize = new Vector2(1280,720),
                SizeBg = new Vector2(1136, 768),
                ScaleSize = 40/100f,
            },
            new SizeScreenInfo
            {
                Name = "HD",
                Path = @"Design/03_HD/",
                MinSize = new Vector2(1280, 720),
                MaxSize = new Vector2(1920, 1080),
                SizeBg = new Vector2(1334, 800),
                ScaleSize = 50/100f,
            },
            new SizeScreenInfo
            {
                Name = "FullHD",
                Path = @"Design/04_FullHD/",
                MinSize = new Vector2(1920, 1080),
                MaxSize = new Vector2(2560, 1440),
                SizeBg = new Vector2(1920, 1080),
                ScaleSize = 80/100f,
            },
            new SizeScreenInfo
            {
                Name = "iFull55HD",
                Path = @"Design/05_5Hd/",
                MinSize = new Vector2(2208, 1242),
                MaxSize = new Vector2(2208, 1242),
                SizeBg = new Vector2(2208, 1242),
                ScaleSize = 90f/100,
            },
            new SizeScreenInfo
            {
                Name = "iFullPadHD",
                Path = @"Design/06_PadHd/",
                MinSize = new Vector2(2048, 1536),
                MaxSize = new Vector2(2048, 1536),
                SizeBg = new Vector2(2048, 1536),
                ScaleSize = 85f/100,
            },
            new SizeScreenInfo
            {
                Name = "Large",
                Path = @"Design/07_Large/",
                MinSize = new Vector2(2560, 1440),
                MaxSize = new Vector2(2560, 1600),
                SizeBg = new Vector2(2560, 1600),
                ScaleSize = 100/100f,
            }
        };

        public static void SetScreenInfo(Vector2 sizeScreen)
        {
            // True when the height exceeds the width. The swap below then makes x the longer side,
            // so one table serves both orientations.
            bool landscape = sizeScreen.x < sizeScreen.y;

            if (landscape)
            {
                sizeScreen = new Vector2(sizeScreen.y, sizeScreen.x);
            }

            var list = AndroidSize;
            // A screen below every MinSize, such as 400x300, keeps this first, Low profile.
            var result = list[0];

            // Scanning from the largest profile down, the first whose MinSize is met in both
            // dimensions wins. For example, 1280x720 skips Large and FullHD and stops at HD, while
            // 1000x500 fails Medium on height (500 < 600) and lands on Standart.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (sizeScreen.x < list[i].MinSize.x)
                    continue;

                if (sizeScreen.y < list[i].MinSize.y)
                    continue;

                result = list[i];
                break;
            }

            // result is a copy of the list element because SizeScreenInfo is a struct, so swapping
            // it back leaves the table unchanged. For example, a 720x1280 screen gets HD with
            // SizeBg 800x1334.
            if (landscape)
            {
                result.MaxSize = new Vector2(result.MaxSize.y, result.MaxSize.x);
                result.MinSize = new Vector2(result.MinSize.y, result.MinSize.x);
                result.SizeBg = new Vector2(result.SizeBg.y, result.SizeBg.x);
            }

            ScreenInfo = result;
        }
    }
}
