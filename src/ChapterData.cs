/*
 * Chapter record holding an id, a chapter number and its ordered level ids.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ChapterData
{
    public string id;
    public int chapter;
    public List<string> chapterList;//章节关数列表,按顺序排列
}
