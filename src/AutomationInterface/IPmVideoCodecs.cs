using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.AutomationInterface
{
    /// <summary>
    /// Interface <see cref="IPmVideoCodecs"/> Represents a collection of
    /// installed video codecs.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPmVideoCodecs
    {
        /// <summary>
        /// Updates the video codec collection.
        /// </summary>
        void UpdateCollection();

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets an item in the collection by its index.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        /// <returns>The <see cref="IPmVideoCodec"/> item.</returns>
        IPmVideoCodec Item(object index);

        /// <summary>
        /// Returns an enumerator that iterates the collection.
        /// </summary>
        /// <returns>An enumerator.</returns>
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the video codec with the given ID.
        /// </summary>
        /// <param name="codecID">The Guid as a string of the video codec to provide.</param>
        /// <returns>The video codec.</returns>
        IPmVideoCodec GetItemByCodecID(string codecID);

        /// <summary>
        /// Gets the video codec with the given name.
        /// </summary>
        /// <param name="codecName">The custom name of the video codec to provide.</param>
        /// <returns>The video codec.</returns>
        IPmVideoCodec GetItemByName(string codecName);

        /// <summary>
        /// Gets the video codec with the given index.
        /// </summary>
        /// <param name="iIndex">The index value of the video codec to provide.</param>
        /// <returns>The video codec.</returns>
        IPmVideoCodec GetItemByIndex(int iIndex);

        /// <summary>
        /// Checks the existence of a video codec with the given name or ID.
        /// </summary>
        /// <param name="codecName">The custom name of the video codec.</param>
        /// <param name="codecID">The video codec ID as string.</param>
        /// <returns>True, if the video codec exists; otherwise false.</returns>
        bool Contains(string codecName, string codecID);

        /// <summary>
        /// Gets the selected video codec.
        /// </summary>
        IPmVideoCodec SelectedVideoCodec
        {
            // The property has no setter, so a script changes the selection through Select on one
            // of the codecs of this collection. Because the interface is exposed to COM as
            // IUnknown-based, its members form the vtable in the order declared here; adding a
            // setter, or moving or inserting members anywhere in this interface, changes that
            // layout and breaks COM clients built against it.
            get;
        }
    }
}
