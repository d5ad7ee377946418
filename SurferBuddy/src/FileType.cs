/*
 * Picks the preview control type for a file from its extension through one static table, and wraps
 * the entry's group type in a FileGroup. Entries that are not files, and files with unknown
 * extensions, get a null PreviewType.
 */
using SurferBuddy.Components;
using SurferBuddy.Enums;
using SurferBuddy.PreviewControls;
using System;
using System.Collections.Generic;
using System.IO;

namespace SurferBuddy
{
    /// <summary>
    /// What the file browser knows of an entry: its group, and for a file the control that
    /// previews it (chosen by extension; null when there is none).
    /// </summary>
    public class FileType
    {
        /// <summary>
        /// Keys carry the leading dot that Path.GetExtension returns and match case-insensitively,
        /// so ".STL" finds ThreeDViewer. Adding a key twice makes the initializer throw when the
        /// class is first used.
        /// </summary>
        private static readonly Dictionary<string, Type> previewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", typeof(TextPreview) }, { ".csv", typeof(TextPreview) }, { ".log", typeof(TextPreview) },
            { ".xml", typeof(TextPreview) }, { ".json", typeof(TextPreview) }, { ".ini", typeof(TextPreview) },
            { ".cfg", typeof(TextPreview) }, { ".md", typeof(TextPreview) },
            { ".jpg", typeof(ImagePreview) }, { ".jpeg", typeof(ImagePreview) }, { ".png", typeof(ImagePreview) },
            { ".gif", typeof(ImagePreview) }, { ".bmp", typeof(ImagePreview) }, { ".tiff", typeof(ImagePreview) },
            { ".gcode", typeof(ThreeDViewer) }, { ".stl", typeof(ThreeDViewer) }, { ".svg", typeof(ThreeDViewer) }, { ".pcd", typeof(ThreeDViewer) },
            { ".nc", typeof(CNCPreview) }, { ".tap", typeof(CNCPreview) }, { ".cnc", typeof(CNCPreview) },
            { ".htm", typeof(HtmlPreview) }, { ".html", typeof(HtmlPreview) },
            { ".doc", typeof(WordPreview) }, { ".docx", typeof(WordPreview) },
            { ".xls", typeof(ExcelPreview) }, { ".xlsx", typeof(ExcelPreview) },
            { ".ppt", typeof(PowerPointPreview) }, { ".pptx", typeof(PowerPointPreview) },
            { ".mp3", typeof(MediaPreview) }, { ".wav", typeof(MediaPreview) }, { ".wma", typeof(MediaPreview) },
            { ".ogg", typeof(MediaPreview) }, { ".m4a", typeof(MediaPreview) }, { ".flac", typeof(MediaPreview) },
            { ".mid", typeof(MediaPreview) }, { ".mp4", typeof(MediaPreview) }, { ".avi", typeof(MediaPreview) },
            { ".wmv", typeof(MediaPreview) }, { ".mpg", typeof(MediaPreview) }, { ".mpeg", typeof(MediaPreview) },
            { ".mov", typeof(MediaPreview) }, { ".mkv", typeof(MediaPreview) },
            { ".dxf", typeof(DxfViewer) },
        };

        public FileGroup Group { get; }
        public Type PreviewType { get; }

        public FileType(GroupTypes groupType, string path)
        {
            Group = new FileGroup { GroupType = groupType };
            if (groupType == GroupTypes.File)
            {
                // Only the last extension counts: "notes.txt" gives TextPreview, while
                // "pack.tar.gz" looks up ".gz" and gets null, and a name without an extension
                // finds no entry. A null path throws, since the null extension cannot be a key.
                previewTypes.TryGetValue(Path.GetExtension(path), out Type previewType);
                PreviewType = previewType;
            }
        }
    }
}
