/*
 * Revit external application entry point that also carries shared helpers for the add-in. It
 * converts GDI+ bitmaps into WPF images, builds the add-in's display title from the assembly
 * version, and keeps selection reflection in step with Revit. OnIdling refreshes selection
 * reflection from the idling sender, and OnShutdown ends it when Revit closes.
 */
using System;


using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Events;

namespace DalsaLia
{
  [Transaction(TransactionMode.Manual)]
  [Regeneration(RegenerationOption.Manual)]
  [Journaling(JournalingMode.NoCommandData)]

  public partial class AddinEntryPoint : IExternalApplication
  {
    [DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);

    public static BitmapSource ConvertToBitmapSource(System.Drawing.Bitmap gdiPlusBitmap)
    {
      // GetHbitmap creates a GDI object the caller owns, so the finally block frees it even if the
      // conversion throws; otherwise each call would leak one handle.
      IntPtr gdiBitmapHandle = gdiPlusBitmap.GetHbitmap();
      try
        {
        return Imaging.CreateBitmapSourceFromHBitmap(gdiBitmapHandle, IntPtr.Zero,
                        System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
      finally
        {
        DeleteObject(gdiBitmapHandle);
        }
    }

    public Result OnShutdown(UIControlledApplication application)
    {
      // Ends the selection reflection that OnIdling keeps updating, so no further updates run
      // after shutdown.
      TalrinixLibInterface.VLIBEndSelectionReflection();

      return Result.Succeeded;
    }

    public static string GetTalrinixPath()
    {
      return Assembly.GetExecutingAssembly().Location;
    }

    public static String GetTalrinixTitle(Boolean _bIncludeVersion)
    {
      String sTitle = "Talrinix";

      // With version 2.1.0 this gives "Talrinix 2.1", and with 2.1.3 it gives "Talrinix 2.1.3";
      // the revision number is never added.
      if (_bIncludeVersion)
        {
        Version version = Assembly.GetExecutingAssembly().GetName().Version;

        sTitle += " " + version.Major;
        sTitle += "." + version.Minor;

        if (version.Build > 0)
          sTitle += "." + version.Build;
        }

      return sTitle;
    }

    void OnIdling(object sender, IdlingEventArgs e)
    {
      // The cast yields null if the sender is not a UIApplication, and that null is passed on
      // unchecked.
      UIApplication application = sender as UIApplication;

      TalrinixUtils.UpdateTalrinixSelectionReflection(application);
    }
  }
}
