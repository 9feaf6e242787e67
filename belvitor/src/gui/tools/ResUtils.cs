/*
 * Loads embedded manifest resources as streams, images, icons or byte arrays, and lists or checks
 * resource and type names by dotted package prefix. Every loader returns null instead of throwing,
 * whether the resource is missing or loading fails, so callers must check for null. A stream
 * returned by GetResourceStream is the caller's to close.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Collections;

namespace belvitor.gui.tools
{
	/// ******************************************************************************************
	/// ResUtils provides static functions to read resources
	/// like Bitmaps, Images, Icons etc.
	/// It also provides support for meta-resource information from the Assembly.
	/// ******************************************************************************************
	internal class ResUtils
	{
    /// <summary>
    /// The name must be the full manifest name from the executing assembly, e.g.
    /// belvitor.gui.images.icons.belvitor.ico as used by GetApplicationIcon.
    /// </summary>
    internal static Stream GetResourceStream( string sResFileName ) {
      Assembly asm;
      Stream st = null;

      asm = Assembly.GetExecutingAssembly();

      try {
        st = asm.GetManifestResourceStream( sResFileName );

      }
      catch ( Exception ) {
        st = null;
      }

      return st;
    }

    /// <summary>
    /// Same null-on-failure lookup, against a caller-supplied assembly.
    /// </summary>
    internal static Stream GetResourceStream( Assembly asm,
                                              string sResFileName ) {
      Stream st = null;

      try {
        st = asm.GetManifestResourceStream( sResFileName );

      }
      catch ( Exception ) {
        st = null;
      }

      return st;
    }

    internal static Image GetResourceImage( string sResFileName ) {
      Stream st = null;
      Image objImage = null;

      try {
        st = ResUtils.GetResourceStream( sResFileName );

        if ( st == null ) {
          return null;
        }

        objImage = Image.FromStream( st );
        // The image needs its stream for as long as it lives.
        st = null;

      }
      catch ( Exception ) {
        objImage = null;

      }
      finally {
        // Only non-null here when FromStream threw, so a failed load still closes the stream.
        if ( st != null ) {
          st.Close();
        }
      }

      return objImage;
    }

    internal static Icon GetResourceIcon( string sResFileName ) {
      Stream st = null;
      Icon objIcon = null;

      try {
        st = ResUtils.GetResourceStream( sResFileName );

        if ( st == null ) {
          return null;
        }

        objIcon = new Icon( st );

      }
      catch ( Exception ) {
        objIcon = null;

      }
      finally {
        // Unlike GetResourceImage, the stream is closed once the Icon is built.
        if ( st != null ) {
          st.Close();
        }
      }

      return objIcon;
    }

    internal static Icon GetResourceBitmapAsIcon( string sResFileName ) {
      Stream st = null;
      Icon objIcon = null;

      try {
        st = ResUtils.GetResourceStream( sResFileName );

        if ( st == null ) {
          return null;
        }

        // Copying into a new Bitmap detaches the pixels from the stream, so closing it in finally
        // leaves the icon usable.
        Bitmap objBitmap = new Bitmap( Image.FromStream( st ) );
        objIcon = Icon.FromHandle( objBitmap.GetHicon() );

      }
      catch ( Exception ) {
        objIcon = null;

      }
      finally {
        if ( st != null ) {
          st.Close();
        }
      }

      return objIcon;
    }

    internal static Icon GetApplicationIcon() {
      return GetResourceIcon( "belvitor.gui.images.icons.belvitor.ico" );
    }

    /// <summary>
    /// Allocates a buffer of the stream's length and fills it with one Read call.
    /// </summary>
    internal static byte[] GetResourceBytes( string sResFileName ) {
      Stream st = null;

      try {
        Assembly curAssembly = Assembly.GetExecutingAssembly();
        st = curAssembly.GetManifestResourceStream( sResFileName );

        // A missing resource leaves st null, so this throws and the catch returns null.
        byte[] buffer = new byte[st.Length];
        st.Read( buffer, 0, buffer.Length );

        st.Close();
        // Cleared so the finally block does not close the stream a second time.
        st = null;

        return buffer;

      }
      catch ( Exception ) {
        return null;

      }
      finally {
        if ( st != null ) {
          st.Close();
        }
      }
    }

    /// <summary>
    /// Matches each namespace exactly: for belvitor.gui.tools.ResUtils the part before the last dot
    /// is belvitor.gui.tools, so sub-namespaces and types without a namespace are excluded, while
    /// nested types, written with '+', still match.
    /// </summary>
    internal static ArrayList GetTypesInPackage( string sPackage ) {
      ArrayList types = new ArrayList();

      Assembly curAssembly = Assembly.GetExecutingAssembly();

      Type[] arrType = curAssembly.GetTypes();

      int iPos;

      foreach ( Type type in arrType ) {
        iPos = type.FullName.LastIndexOf( "." );

        if ( iPos >= 0 && type.FullName.Substring( 0, iPos ).Equals( sPackage ) ) {
          types.Add( type );
        }
      }

      return types;
    }

    internal static ArrayList GetResourcesInPackage( string sPackage,
                                                              string sEndWith ) {
      ArrayList rs = new ArrayList();

      Assembly curAssembly = Assembly.GetExecutingAssembly();

      string[] resNames = curAssembly.GetManifestResourceNames();

      // The trailing dot stops belvitor.gui from matching belvitor.guix names, though deeper
      // sub-packages still match.
      sPackage += ".";

      foreach ( string resname in resNames ) {
        if ( resname.StartsWith( sPackage ) ) {
          // A null or empty suffix disables the filter.
          if ( sEndWith == null || sEndWith.Length <= 0 || resname.EndsWith( sEndWith ) ) {
            rs.Add( resname );
          }
        }
      }

      return rs;
    }

    /// <summary>
    /// Strips the package prefix: with bHasExt true, belvitor.gui.images.icons.belvitor.ico gives
    /// belvitor.ico; with false, ico is taken as the name and returned. A name with no dot comes
    /// back unchanged.
    /// </summary>
    internal static string GetResourceName( string sResFullName,
                                                         bool bHasExt ) {
      string sName = sResFullName, sExt = string.Empty;

      int index = sName.LastIndexOf( '.' );

      if ( bHasExt && index >= 0 ) {
        sExt = sName.Substring( index );
        sName = sName.Substring( 0, index );

        index = sName.LastIndexOf( '.' );
      }

      if ( index >= 0 ) {
        sName = sName.Substring( index + 1 );
      }

      sName += sExt;

      return sName;
    }

    /// <summary>
    /// Exact, case-sensitive comparison against every manifest name of the executing assembly.
    /// </summary>
    internal static bool IsResourceExists( string sResFullName ) {
      Assembly curAssembly = Assembly.GetExecutingAssembly();

      string[] ar = curAssembly.GetManifestResourceNames();

      foreach ( string t in ar ) {
        if ( t.Equals( sResFullName ) ) {
          return true;
        }
      }

      return false;
    }

    internal static bool IsResourceExists( Assembly asm,
                                           string sResFullName ) {
      string[] ar = asm.GetManifestResourceNames();

      foreach ( string t in ar ) {
        if ( t.Equals( sResFullName ) ) {
          return true;
        }
      }

      return false;
    }
  }
}
