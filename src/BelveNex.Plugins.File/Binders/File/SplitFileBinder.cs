/*
 * Carries the settings for splitting one file into pieces inside a destination folder and converts
 * them to and from AmlParam keys. The piece size comes either from a preset media type or, for
 * Other, from a free-text Size plus a ByteType unit. Save turns the chosen preset into a concrete
 * SIZE and BYTETYPE pair, so the stored parameters always carry an explicit size. Load reads that
 * pair back into Size and ByteType. Required values are reached through the R-prefixed getters,
 * which throw MissingRequiredParameterException for blank text.
 */
using System;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;
using BelveNex.Common.Plugins;
using BelveNex.Plugins.Binding;

namespace BelveNex.Plugins.File.Binders.File
{
    public class SplitFileBinder : GenericBinder
    {
        private const string PFile = "FILE";
        private const string PDest = "DEST";
        private const string PSizeType = "SIZETYPE";
        private const string PSize = "SIZE";
        private const string PByteType = "BYTETYPE";

        private string _FileToSplit;

        public string FileToSplit
        {
            get { return _FileToSplit; }
            set
            {
                _FileToSplit = value;
                RaisePropertyChanged("FileToSplit");
            }
        }


        private string _SplitFolder;

        public string SplitFolder
        {
            get { return _SplitFolder; }
            set
            {
                _SplitFolder = value;
                RaisePropertyChanged("SplitFolder");
            }
        }

        private FileSplitPieceSizeType _PieceSize;

        public FileSplitPieceSizeType PieceSize
        {
            get { return _PieceSize; }
            set
            {
                _PieceSize = value;
                RaisePropertyChanged("PieceSize");
            }
        }

        /// <summary>
        /// Kept as text, for example "4.7"; nothing in this binder parses it.
        /// </summary>
        private string _Size;

        public string Size
        {
            get { return _Size; }
            set
            {
                _Size = value;
                RaisePropertyChanged("Size");
            }
        }

        private ByteType _ByteType;

        public ByteType ByteType
        {
            get { return _ByteType; }
            set
            {
                _ByteType = value;
                RaisePropertyChanged("ByteType");
            }
        }


        public string RFile
        {
            get
            {
                if (String.IsNullOrWhiteSpace(FileToSplit))
                    throw new MissingRequiredParameterException(PFile);
                return FileToSplit;
            }
        }

        public string RDestination
        {
            get
            {
                if (String.IsNullOrWhiteSpace(SplitFolder))
                    throw new MissingRequiredParameterException(PDest);
                return SplitFolder;
            }
        }

        /// <summary>
        /// Checks only that Size is not blank, not that it holds a number.
        /// </summary>
        public string RSize
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Size))
                    throw new MissingRequiredParameterException(PSize);
                return Size;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            FileToSplit = p.GetString(PFile);
            SplitFolder = p.GetString(PDest);


            // FloppyDisk is the fallback when SIZETYPE is absent, which is why Save leaves that
            // key out for FloppyDisk.
            PieceSize = p.GetEnum<FileSplitPieceSizeType>(PSizeType, FileSplitPieceSizeType.FloppyDisk, false);

            Size = p.GetString(PSize);

            ByteType = p.GetEnum<ByteType>(PByteType, ByteType.BYTES, false);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PFile, FileToSplit);
            p.Set(PDest, SplitFolder);

            if (PieceSize != FileSplitPieceSizeType.FloppyDisk)
                p.Set(PSizeType, PieceSize);
            // Both locals are overwritten by every branch below; the final else covers FloppyDisk
            // and any value not matched earlier.
            string strSize = string.Empty;
            ByteType byteType = ByteType.BYTES;


            // Only Other keeps the user's Size and ByteType, and every preset discards them. For
            // example, DVDSingleLayer with Size "100" saves SIZE "4.7" and BYTETYPE GB, so the
            // next Load sets Size to "4.7" and ByteType to GB.
            if (PieceSize == FileSplitPieceSizeType.CDR74)
            {
                strSize = "640";
                byteType = ByteType.MB;
            }
            else if (PieceSize == FileSplitPieceSizeType.CDR80)
            {
                strSize = "700";
                byteType = ByteType.MB;
            }
            else if (PieceSize == FileSplitPieceSizeType.DVDSingleLayer)
            {
                strSize = "4.7";
                byteType = ByteType.GB;
            }
            else if (PieceSize == FileSplitPieceSizeType.DVDDoubleLayer)
            {
                strSize = "8.5";
                byteType = ByteType.GB;
            }
            else if (PieceSize == FileSplitPieceSizeType.Other)
            {
                strSize = Size;
                byteType = ByteType;
            }
            else
            {
                strSize = "1.44";
                byteType = ByteType.MB;
            }

            p.Set(PSize, strSize);
            p.Set(PByteType, byteType);
        }


    }
}
