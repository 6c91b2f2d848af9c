/*
 * Fixed lookup tables for groups of 0 to 26 items: positionList[n] holds the n slot coordinates
 * for a group of n, and layerList[n] holds one int per slot in the same order. Both tables are
 * indexed first by group size and then by slot. Nothing is computed at run time; callers read the
 * arrays directly, and a size below 0 or above 26 throws IndexOutOfRangeException. Both fields are
 * public static and their arrays are mutable, so a change made through either one is seen by every
 * later reader.
 */
using UnityEngine;

namespace TopScene
{
    /// <summary>
    /// Holds only static data and has no members that act on it, so no instance is needed; the
    /// tables are read as CharacterPosition.positionList and CharacterPosition.layerList.
    /// </summary>
    public class CharacterPosition
    {

        /// <summary>
        /// Slots sit in columns 90 apart on x (70, -20, -110, -200, -290, -380, -470). Columns -20
        /// and -200, and -380 outside entry 26, use rows at y 120, 0 and -120; the other columns
        /// use y 180, 60, -60 and -180, which gives a staggered grid. Except in the last eight
        /// slots of entry 26, z follows y as z = (y - 180) / 12, so y 60 gives -10 and y -180 gives
        /// -30; those eight slots use -1 to -8 instead. Larger sizes grow from smaller ones: entry
        /// 10 is entry 9 with (-20, 0, -15) put in front.
        /// </summary>
        public static Vector3[][] positionList = new Vector3[][]{
            // 0
            new Vector3[]{},

            // 1
            new Vector3[]{
                new Vector3(-200, 0, -15)
            },
            // 2
            new Vector3[]{
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20)
            },
            // 3
            new Vector3[]{
                new Vector3(-200, 0, -15),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20)
            },
            // 4
            new Vector3[]{
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30)
            },
            // 5
            new Vector3[]{
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20)
            },
            // 6
            new Vector3[]{
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20)
            },
            // 7
            new Vector3[]{
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20)
            },
            // 8
             new Vector3[]{
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30)
            },           
            // 9
            new Vector3[]{
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30)
            },   
             // 10
            new Vector3[]{
                new Vector3(-20, 0, -15),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30)
            }, 
             // 11
            new Vector3[]{
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30)
            }, 
            // 12
             new Vector3[]{
                new Vector3(-20, 0, -15),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30)
            }, 
             // 13
            new Vector3[]{
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 14
            new Vector3[]{
                new Vector3(-20, 0, -15),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 15
            new Vector3[]{
                new Vector3(-20, 120, -5),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 16
            new Vector3[]{
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 17
            new Vector3[]{
                new Vector3(70, 60, -10),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 18
             new Vector3[]{
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 19
            new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 20
             new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, -120, -25)
            }, 
            // 21
             new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, 0, -15),
                new Vector3(-380, -120, -25)
            }, 
            // 22
            new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, 0, -15),
                new Vector3(-380, -120, -25),
                new Vector3(-470, 60, -10)
            }, 
            // 23
            new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, 0, -15),
                new Vector3(-380, -120, -25),
                new Vector3(-470, 60, -10),
                new Vector3(-470, -60, -20)
            }, 
            // 24
             new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, 0, -15),
                new Vector3(-380, -120, -25),
                new Vector3(-470, 180, 0),
                new Vector3(-470, 60, -10),
                new Vector3(-470, -60, -20)
            }, 
            // 25
            new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 120, -5),
                new Vector3(-380, 0, -15),
                new Vector3(-380, -120, -25),
                new Vector3(-470, 180, 0),
                new Vector3(-470, 60, -10),
                new Vector3(-470, -60, -20),
                new Vector3(-470, -180, -30)
            }, 
            // 26
             new Vector3[]{
                new Vector3(70, 180, 0),
                new Vector3(70, 60, -10),
                new Vector3(70, -60, -20),
                new Vector3(70, -180, -30),
                new Vector3(-20, 120, -5),
                new Vector3(-20, 0, -15),
                new Vector3(-20, -120, -25),
                new Vector3(-110, 180, 0),
                new Vector3(-110, 60, -10),
                new Vector3(-110, -60, -20),
                new Vector3(-110, -180, -30),
                new Vector3(-200, 120, -5),
                new Vector3(-200, 0, -15),
                new Vector3(-200, -120, -25),
                new Vector3(-290, 180, 0),
                new Vector3(-290, 60, -10),
                new Vector3(-290, -60, -20),
                new Vector3(-290, -180, -30),
                new Vector3(-380, 180, -1),
                new Vector3(-380, 60, -3),
                new Vector3(-380, -60, -5),
                new Vector3(-380, -180, -7),
                new Vector3(-470, 180, -2),
                new Vector3(-470, 60, -4),
                new Vector3(-470, -60, -6),
                new Vector3(-470, -180, -8)
            }
        };


        /// <summary>
        /// Holds one even value from 10 to 22 per slot and has the same shape as positionList, so
        /// layerList[n][i] lines up with positionList[n][i]. When either table is edited, each
        /// entry must keep the same length as its counterpart. The values do not follow y or z: in
        /// entry 4 all four slots get 10 although their z runs from 0 to -30. In entry 3 the slot
        /// at (-200, 0, -15) gets 12, and the two slots at x -290 get 10 and 14.
        /// </summary>
        public static int[][] layerList = new int[][]{
            // 0
            new int[]{},

            // 1
            new int[]{
                10
            },
            // 2
            new int[]{
                10,12
            },
            // 3
            new int[]{
                12,10,14
            },
            // 4
            new int[]{
                10,10,10,10
            },
            // 5
            new int[]{
                10,10,10,10,10
            },
            // 6
            new int[]{
                10,10,10,10,12,12
            },         
            // 7
            new int[]{
                10,14,10,14,16,12,16
            },
            // 8
            new int[]{
                10,12,14,16,12,14,16,18
            },
            // 9
             new int[]{
                10,12,10,12,14,10,12,14,16
            },
            // 10
            new int[]{
                14,12,16,10,12,16,10,10,14,16
            },
            // 11
            new int[]{
                10,10,12,14,10,12,14,10,12,14,18
            },
            // 12
             new int[]{
                12,10,12,14,16,12,14,16,12,14,16,18
            },
            // 13
            new int[]{
                10,12,14,16,12,14,16,12,14,16,18,14,18
            },
            // 14
             new int[]{
                12,10,12,14,16,12,14,16,12,14,16,18,14,18
            },
            // 15
             new int[]{
                12,14,10,12,14,16,12,14,16,12,14,16,18,14,18
            },
            // 16
             new int[]{
                12,12,14,10,12,14,16,12,14,16,12,14,16,18,14,18
            },
            // 17
             new int[]{
                10,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,18
            },
            // 18
             new int[]{
                10,12,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,18
            },
            // 19
             new int[]{
                10,10,12,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,18
            },
            // 20
             new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,18
            },
            // 21
             new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,16,18
            },
            // 22
             new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,16,18,16
            },
            // 23
             new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,16,18,16,18
            },
            // 24
             new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,16,18,14,16,18
            },
            // 25
            new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,16,18,14,16,18,22
            },
            // 26
             new int[]{
                10,10,12,14,10,12,14,10,12,14,18,12,14,16,12,14,16,20,14,16,18,22,14,16,18,22
            }
        };


    }

}
