/*
 * Holds a vessel's side-view and top-view images together with its three-dimensional size, and
 * stores this bundle in binary streams or files with BinaryFormatter. Writing goes through
 * GetObjectData, and reading goes through the protected constructor, so the key names used in
 * those two members must stay the same. The file-based serializer methods open a FileStream and
 * hand it to the stream-based overloads. When reading, a binder resolves only this class, Bitmap
 * and Metafile, and rejects every other type name. The object owns its image copies and releases
 * them when it is disposed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
    /// <summary>
    /// Because the class has both Serializable and ISerializable, the formatter uses GetObjectData
    /// and the protected constructor rather than copying the fields automatically.
    /// </summary>
    [Serializable()]
    public class VesselFileImage : IDisposable, ISerializable, ICloneable
    {
        private bool _disposed;

        private Image _sideViewImage;

        private Image _topViewImage;

        private SizeF3D _size;

        /// <summary>
        /// Each image that is not null is cloned, so the caller can dispose its own image without
        /// affecting this object. A null argument leaves that view empty.
        /// </summary>
        public VesselFileImage(Image sideViewImage, Image topViewImage, SizeF3D size)
        {
            if (sideViewImage != null)
            {
                _sideViewImage = (Image) sideViewImage.Clone();
            }
            if (topViewImage != null)
            {
                _topViewImage = (Image) topViewImage.Clone();
            }
            _size = size;
        }

        /// <summary>
        /// The sizes are read as doubles and narrowed to float. An image is read only when its flag
        /// is true, because GetValue throws for a key that was never added.
        /// </summary>
        protected VesselFileImage(SerializationInfo info, StreamingContext ctxt)
        {
            double AftToAp = info.GetDouble("AftToAp");
            _size = new SizeF3D(Convert.ToSingle(info.GetDouble("LOA")), Convert.ToSingle(info.GetDouble("Beam")), Convert.ToSingle(info.GetDouble("Depth")));
            bool hasSideViewImage = info.GetBoolean("HasSideViewImage");
            bool hasTopViewImage = info.GetBoolean("HasTopViewImage");
            if (hasSideViewImage)
            {
                _sideViewImage = (Image) info.GetValue("SideViewImage", typeof (Image));
            }
            if (hasTopViewImage)
            {
                _topViewImage = (Image) info.GetValue("TopViewImage", typeof (Image));
            }
        }

        /// <summary>
        /// The finalizer passes false, so it only marks the object as disposed and never touches
        /// the images.
        /// </summary>
        ~VesselFileImage()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns the owned instance, which is disposed together with this object.
        /// </summary>
        public Image SideViewImage
        {
            get { return _sideViewImage; }
        }

        public Image TopViewImage
        {
            get { return _topViewImage; }
        }

        public SizeF3D Size
        {
            get { return _size; }
        }

        #region Implementation of ISerializable

        /// <summary>
        /// Dispose(true) releases both images. SuppressFinalize then stops the finalizer from
        /// running afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // In case derived class overrides the Finalize method
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. The images are disposed only on the
        /// explicit path, where disposing is true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (! _disposed)
            {
                if (disposing)
                {
                    if (_sideViewImage != null) _sideViewImage.Dispose();
                    if (_topViewImage != null) _topViewImage.Dispose();
                }
                _disposed = true;
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes 0.0 under this key. Length, Width and Height are stored under LOA,
            // Beam and Depth, which the deserialization constructor reads back.
            info.AddValue("AftToAp", 0.0);
            info.AddValue("LOA", _size.Length);
            info.AddValue("Beam", _size.Width);
            info.AddValue("Depth", _size.Height);
            // These flags tell the reader which image keys are present. A null image writes false
            // and no image entry.
            info.AddValue("HasSideViewImage", _sideViewImage != null);
            info.AddValue("HasTopViewImage", _topViewImage != null);
            if (_sideViewImage != null)
            {
                info.AddValue("SideViewImage", _sideViewImage);
            }
            if (_topViewImage != null)
            {
                info.AddValue("TopViewImage", _topViewImage);
            }
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Goes through the public constructor, so the images are cloned again and the clone can be
        /// disposed independently of this object.
        /// </summary>
        public object Clone()
        {
            VesselFileImage clone = new VesselFileImage(_sideViewImage, _topViewImage, new SizeF3D(_size));
            return clone;
        }

        #endregion
    }

    public static class VesselFileImageSerializer
    {
        public static void Serialize(string fileName, VesselFileImage image)
        {
            // The using block closes the stream even when serialization throws.
            using (FileStream serializeStream = new FileStream(fileName, FileMode.OpenOrCreate))
            {
                try
                {
                    Serialize(serializeStream, image);
                }
                catch (SerializationException)
                {
                    throw;
                }
                finally
                {
                    serializeStream.Close();
                }
            }
        }

        /// <summary>
        /// A SerializationException is written to the console and then rethrown unchanged. Other
        /// exceptions pass through without being logged.
        /// </summary>
        public static void Serialize(Stream stream, VesselFileImage image)
        {
            BinaryFormatter bf = new BinaryFormatter();           

            try
            {
                bf.Serialize(stream, image);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// The existence check comes first, so a missing file raises VesselFileNotFoundException
        /// instead of an error from FileStream. The file is opened read-only.
        /// </summary>
        public static VesselFileImage Deserialize(string fileName)
        {
            VesselFileImage production = null;

            if (File.Exists(fileName))
            {
                using (FileStream deserializeStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        production = Deserialize(deserializeStream);
                    }
                    catch (SerializationException)
                    {
                        throw;
                    }
                    finally
                    {
                        deserializeStream.Close();
                    }
                }
            }
            else
            {
                throw new VesselFileNotFoundException(fileName);
            }
            return production;
        }

        public static VesselFileImage Deserialize(Stream stream)
        {
            VesselFileImage production = null;

            BinaryFormatter bf = new BinaryFormatter();
            // The binder must be set before Deserialize is called, so that every type name in the
            // stream is checked by BindToType.
            bf.Binder = new VesselFileImageBinder();

            try
            {
                // The "as" cast yields null when the root object is not a VesselFileImage, for
                // example a stream whose root is a lone Bitmap.
                production = bf.Deserialize(stream) as VesselFileImage;
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                throw;
            }
            return production;
        }

        /// <summary>
        /// Matches on the full type name only and ignores the assembly name. Any name outside the
        /// three accepted ones throws a SerializationException, which stops deserialization.
        /// </summary>
        private sealed class VesselFileImageBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(VesselFileImage).FullName)
                {
                    return typeof(VesselFileImage);
                }
                if (typeName == typeof(Bitmap).FullName)
                {
                    return typeof(Bitmap);
                }
                if (typeName == typeof(System.Drawing.Imaging.Metafile).FullName)
                {
                    return typeof(System.Drawing.Imaging.Metafile);
                }
                throw new SerializationException("Unexpected type in vessel file: " + typeName);
            }
        }
    }
}
