/*
 * Declares event delegate signatures, each pairing an object sender with an argument, plus two
 * plain structs for a folder and a cached page thumbnail.
 */
using System;
using System.Drawing;
using SPiComms;

public delegate void ItemChangedHandler(object sender, StatusException e);

public delegate void ItemSelectedHandler(object sender, LicenceDataArgs e);

public delegate void ErrorHandler(object sender, MessageException e);

/// <summary>
/// A value type: copying it copies the Path reference, and a default instance has a null Path.
/// </summary>
public struct FolderInfo
{
    public FolderList Folder;
    public string Path;
}

/// <summary>
/// Holds a reference to the Image, so copies of a CachedPage share one thumbnail object.
/// </summary>
public struct CachedPage
{
    public FolderInfo Info;
    public Image Thumbnail;
    /// <summary>
    /// A default-constructed CachedPage has DateTime.MinValue here, which callers can treat as
    /// unset.
    /// </summary>
    public DateTime Timestamp;
}

/// <summary>
/// Like the handlers above, these use the (sender, argument) shape common to .NET events.
/// </summary>
public delegate void LoadCompletedHandler(object sender, FlaggedPair e);

public delegate void ProgressHandler(object sender, JobCompletedArgs e);

public delegate void StatusChangedHandler(object sender, DeviceRequest e);

public delegate void ValidatingHandler(object sender, ConnectionResult e);

public delegate void ConnectedHandler(object sender, ConnectedArgs e);

public delegate void ThumbnailReadyHandler(object sender, LoginResult e);

public delegate void ResultHandler(object sender, PageChangeEventArgs e);

public delegate void SelectionChangedHandler(object sender, TextElement e);

public delegate void PageRenderedHandler(object sender, BaseRecord e);
