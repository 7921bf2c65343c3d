/*
 * Stand-in for Android's views and widgets, animations, graphics (typefaces, colours, bitmaps read
 * from the app's PNG files) and sounds (SoundPool writes what it loads and plays to the device log).
 * Nothing is drawn: the host prints the visible views.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public Java.Lang.Class Class => new Java.Lang.Class(GetType());
        // The layout's width or height in dp; 0 where the layout gives none.
        public int Width { get; private set; }
        public int Height { get; private set; }
        public event EventHandler Click;
        // The layout's local:MvxBind text, applied by MvxActivity.
        internal string Bind;
        string idName;

        internal virtual void Inflate(XElement element)
        {
            string attribute(string name) { return (string)element.Attribute(Device.AndroidNs + name); }
            idName = attribute("id")?.Substring(5);
            if (idName != null) Id = Device.ResourceId("id", idName);
            Visibility = attribute("visibility") == null ? ViewStates.Visible : Enum.Parse<ViewStates>(attribute("visibility"), true);
            Width = dp(attribute("layout_width"));
            Height = dp(attribute("layout_height"));
            Bind = (string)element.Attributes().FirstOrDefault(a => a.Name.LocalName == "MvxBind");
            if (this is Widget.TextView text) text.Text = Device.Text(attribute("text"));
            if (this is Widget.SeekBar bar) bar.Max = int.Parse(attribute("max") ?? "100");
        }

        static int dp(string size) => size != null && size.EndsWith("dp") ? int.Parse(size.Substring(0, size.Length - 2)) : 0;

        public bool PerformClick()
        {
            // This always returns true and plays no click sound. Android returns true only when a
            // click listener was set and called.
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// The animation only raises AnimationStart after its StartOffset. Duration, the
        /// interpolator and a TranslateAnimation's deltas are ignored, no end event follows, and
        /// the view never moves.
        /// </summary>
        public void StartAnimation(Animations.Animation animation) => Device.Post(animation.Start, animation.StartOffset);

        internal virtual View Find(int id) => Id == id ? this : null;

        internal virtual string Describe() => GetType().Name + (idName == null ? "" : " #" + idName);
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) { return children[index]; }
        public void AddView(View child) { children.Add(child); }
        public void RemoveAllViews() { children.Clear(); }

        internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }
}

namespace Android.Views.Animations
{
    public class Animation
    {
        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public void SetInterpolator(Context context, int resId) { }

        internal void Start() => AnimationStart?.Invoke(this, new AnimationStartEventArgs());

        public class AnimationStartEventArgs : EventArgs
        {
        }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }
}

namespace Android
{
    // The framework's own resource ids.
    public static class Resource
    {
        public static class Animation
        {
            public const int LinearInterpolator = 17432587;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; }
        public Typeface Typeface { get; private set; }
        public TypefaceStyle TypefaceStyle { get; private set; }

        public void SetTypeface(Typeface typeface, TypefaceStyle style) { Typeface = typeface; TypefaceStyle = style; }
        /// <summary>
        /// The colour is dropped, so Describe never shows it.
        /// </summary>
        public void SetTextColor(Color color) { }

        internal override string Describe() => base.Describe() + " \"" + Text + "\"" + (Typeface == null ? "" : " [" + Typeface.Name + " " + TypefaceStyle + "]");
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Bitmap Bitmap { get; private set; }
        public void SetImageBitmap(Bitmap bitmap) { Bitmap = bitmap; }

        internal override string Describe() => base.Describe() + (Bitmap == null ? "" : " [" + Bitmap + "]");
    }

    public class SeekBar : View
    {
        public SeekBar(Context context) : base(context) { }
        public int Max { get; set; }
        /// <summary>
        /// Setting Progress directly neither clamps the value nor raises ProgressChanged. Android's
        /// SeekBar keeps progress within its range and reports changes made in code to its listener
        /// too, with fromUser false.
        /// </summary>
        public int Progress { get; set; }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal void SetProgressByUser(int progress)
        {
            Progress = Math.Clamp(progress, 0, Max);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs { Progress = Progress });
        }

        internal override string Describe() => base.Describe() + " " + Progress + "/" + Max;

        public class ProgressChangedEventArgs : EventArgs
        {
            public int Progress { get; set; }
        }
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal, Bold }

    public struct Color
    {
        public static readonly Color White;
    }

    public class Typeface
    {
        public string Name { get; private set; }

        // Opens the asset, which must exist; the font's name stands for its glyphs.
        public static Typeface CreateFromAsset(Content.Res.AssetManager assets, string path)
        {
            assets.Open(path).Dispose();
            return new Typeface { Name = System.IO.Path.GetFileName(path) };
        }
    }

    public class Bitmap
    {
        public string Name;
        public int Width, Height;
        public override string ToString() { return Name + " " + Width + "x" + Height; }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        // Reads the PNG's size from its header; the size is divided by the sample size, and only the bounds are given back when InJustDecodeBounds is set.
        public static Task<Bitmap> DecodeResourceAsync(Content.Res.Resources res, int id, Options options)
        {
            var header = new byte[24];
            using (var png = File.OpenRead(Device.ResourceFile("drawable", id))) png.ReadExactly(header);
            var sample = Math.Max(1, options.InSampleSize);
            options.OutWidth = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)) / sample;
            options.OutHeight = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)) / sample;
            var bitmap = options.InJustDecodeBounds ? null : new Bitmap { Name = Device.ResourceName(id), Width = options.OutWidth, Height = options.OutHeight };
            return Task.FromResult(bitmap);
        }
    }
}

namespace Android.Media
{
    public enum Stream { Music = 3 }

    public class SoundPool
    {
        readonly List<string> sounds = new List<string>();

        public SoundPool(int maxStreams, Stream streamType, int srcQuality) { }

        // Loads a raw resource, which must exist; gives back its sound id, from 1.
        public int Load(Context context, int resId, int priority)
        {
            var file = Device.ResourceFile("raw", resId);
            sounds.Add(System.IO.Path.GetFileNameWithoutExtension(file));
            Device.WriteLog("D", "SoundPool", "loaded " + sounds.Last() + " as sound " + sounds.Count);
            return sounds.Count;
        }

        /// <summary>
        /// Nothing is played: the stub gives back the sound id itself and ignores the right volume,
        /// loop and rate. Android's Play returns a new stream id for each playback, or 0 on
        /// failure.
        /// </summary>
        public int Play(int soundId, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            Device.WriteLog("D", "SoundPool", "play " + sounds[soundId - 1] + " at volume " + leftVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return soundId;
        }
    }
}
