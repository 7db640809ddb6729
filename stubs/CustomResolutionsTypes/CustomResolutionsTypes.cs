// Stand-in for the trading platform's CustomResolutionsTypes.dll: the plugin API that custom resolutions compile against.
using System;
using System.Collections.Generic;

namespace CustomResolutionsTypes
{
    /// <summary>One trade.</summary>
    public struct Tick
    {
        public Tick(DateTime time, double price, double volume)
        {
            Time = time;
            Price = price;
            Volume = volume;
        }

        public DateTime Time { get; }
        public double Price { get; }
        public double Volume { get; }
    }

    public class Bar
    {
        public Bar(DateTime time, double open, double close)
        {
            Time = time;
            Open = open;
            Close = close;
            High = Math.Max(open, close);
            Low = Math.Min(open, close);
        }

        /// <summary>The time the bar opened.</summary>
        public DateTime Time { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public double Volume { get; set; }

        /// <summary>Closes the bar at the tick's price, widening its range and adding its volume.</summary>
        public void Add(Tick tick)
        {
            High = Math.Max(High, tick.Price);
            Low = Math.Min(Low, tick.Price);
            Close = tick.Price;
            Volume += tick.Volume;
        }
    }

    /// <summary>A custom resolution: a bar type that the platform builds from ticks.</summary>
    public interface ICustomResolution
    {
        string Name { get; }
        string Vendor { get; }
        string Description { get; }
        Guid Guid { get; }

        /// <summary>Builds the bars for ticks given in time order.</summary>
        IList<Bar> BuildBars(IEnumerable<Tick> ticks);
    }

    /// <summary>A custom resolution whose settings the user edits in its own dialog.</summary>
    public interface ICustomResolutionSettings
    {
        /// <summary>Shows the settings dialog; true when the settings changed.</summary>
        bool ShowSettings();
    }
}
