using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Drawing.Printing;

using unoidl.com.sun.star.lang;
using unoidl.com.sun.star.frame;
using unoidl.com.sun.star.beans;
using unoidl.com.sun.star.drawing;
using unoidl.com.sun.star.util;
using unoidl.com.sun.star.container;
using unoidl.com.sun.star.text;
using unoidl.com.sun.star.ui.dialogs;
using unoidl.com.sun.star.view;


using uno.util;

using belvitor.gui.tools;

namespace belvitor.gui.docproviders.providers
{
    /// <summary>
    /// Document provider for Impress presentations, driven over the UNO bridge. InitApplication
    /// must run first; until then the populate, text and print methods only log and return.
    /// </summary>
    class OpenOfficeImpressProvider : BaseDocProvider, IDocProvider
    {
        /// <summary>
        /// The Desktop service obtained in InitApplication. It is null before that call and after
        /// TermApplication, and every document operation checks it first.
        /// </summary>
        private XComponentLoader componentLoader;

        ///////////////////////////////////////////////////////////////////
        // Constructors
        ///////////////////////////////////////////////////////////////////
        #region Constructors
        public OpenOfficeImpressProvider()
            : base()
        {
        }
        #endregion

        ///////////////////////////////////////////////////////////////////
        // Public Static Methods
        ///////////////////////////////////////////////////////////////////
        #region Public Static Methods

        /// <summary>
        /// Indica si el nombre del documento corresponde a uno de los 
        /// formatos de documento soportados por este proveedor del impress
        /// (estos documentos son archivos odp, otp, sxi o sti)
        /// </summary>
        /// <param name="sDocName">Nombre del archivo documento de presentacion</param>
        /// <returns>True si es un documento apto para el proceso</returns>
        public override bool IsDocumentOfType(string sDocName)
        {
            // do it with recognized extensions
            string ext = System.IO.Path.GetExtension(sDocName);
            // .odp .otp .sxi .sti
            if (ext.Equals(".odp", StringComparison.CurrentCultureIgnoreCase) ||
                ext.Equals(".otp", StringComparison.CurrentCultureIgnoreCase) ||
                ext.Equals(".sxi", StringComparison.CurrentCultureIgnoreCase) ||
                ext.Equals(".sti", StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            // Matching is by extension only and ignores case, so "Deck.ODP" is accepted and
            // "Deck.ppt" or a name with no extension is not.
            return false;
        }
        #endregion

        ///////////////////////////////////////////////////////////////////
        // IDocProvider implementation
        ///////////////////////////////////////////////////////////////////
        #region IDocProvider Members

        /// <summary>
        /// Obtiene el nombre de la aplicacion que maneja este tipo de documentos
        /// </summary>
        /// <returns>Nombre de la aplicacion que maneja el tipo de documento</returns>
        public override string GetDocProviderName()
        {
            return "OpenOffice Impress Presentation";
        }

        /// <summary>
        /// Obtiene el nombre del ejecutable (o proceso) de la aplicacion
        /// que maneja este tipo de documentos (para terminarlo luego)
        /// </summary>
        /// <param name="sDocName">Nombre del documento</param>
        /// <returns>Nombre del ejecutable</returns>
        public override string GetDocProviderApplication(string sDocName)
        {
            // The tracker looks for a running process with this name, together with the names from
            // GetExtraProcNames, to decide whether the editor is still open.
            return "simpress.exe";
        }

        /// <summary>
        /// Indica si un documento esta bloqueado por la aplicacion
        /// que lo usa, indicando que esta abierto o le pertenece
        /// a esta aplicacion
        /// </summary>
        /// <param name="sDocName">Nombre del documento</param>
        /// <returns>True si esta en uso por la aplicacion (no se puede tomar)</returns>
        public override bool IsDocumentLockedByOpener(string sDocName)
        {
            // skip it for this provider
            // seems not to be supported
            return false;
        }

        /// <summary>
        /// Crea un documento OpenOffice Impress vacio (a partir de 
        /// un documento vacio, llamado 'empty.odp')
        /// </summary>
        /// <returns>Nombre creado del documento</returns>
        public override string CreateEmptyDoc()
        {
            // A new document starts as a copy of empty.odp in the docs dir rather than being built
            // through UNO.
            return DocUtils.CopyEmptyFileToDocsDir("empty.odp");
        }

        /// <summary>
        /// Inicia la aplicacion OpenOffice Impress
        /// </summary>
        /// <param name="sDocName">Nombre del documento a ser completado</param>
        public override void InitApplication(string sDocName)
        {
            OpenOfficeUtils.FixOo3Idiotisms();

            // Bootstrap.bootstrap connects to an office process and starts one if none is running.
            unoidl.com.sun.star.uno.XComponentContext context = Bootstrap.bootstrap();
            // Each step is null-guarded so that a failure anywhere in the chain surfaces as the
            // single exception below instead of a NullReferenceException.
            XMultiServiceFactory factory =
                context != null ? (XMultiServiceFactory)context.getServiceManager() : null;
            // The Desktop service is also an XDesktop, and TermApplication relies on that second
            // cast.
            componentLoader = 
                factory != null ? (XComponentLoader)factory.createInstance("com.sun.star.frame.Desktop") : null;
            if (componentLoader == null)
            {
                throw new Exception("OpenOffice Impress cannot be started!");
            }
            Globals.LogMessage("OpenOffice started for document: " + FileUtils.GetFileName(sDocName));
        }

        /// <summary>
        /// Termina (libera de memoria) la aplicacion del proveedor
        /// de documentos actualmente en ejecucion
        /// </summary>
        public override void TermApplication()
        {
            // Null when InitApplication never ran or has already terminated, so a second call does
            // nothing.
            if (componentLoader != null)
            {
                Globals.LogMessage("Terminating OpenOffice");
                // liberar por aca termina misteriosamente el proceso de soffice
                ((XDesktop)componentLoader).terminate();
                // Cleared so later document calls see no loader and return early instead of
                // talking to a terminated office.
                componentLoader = null;
            }
        }

        /// <summary>
        /// Completa un documento OpenOffice Impress con los datos indicados
        /// Se utiliza una tabla hash de datos para completar, de manera tal que
        /// las claves de la tabla se buscan en el texto del documento (entre
        /// corchetes '[' y ']') y se reemplazan por el texto del campo identificado
        /// por dicha clave en la tabla hash
        /// </summary>
        /// <param name="sDocName">Nombre del documento a ser completado</param>
        /// <param name="htData">Tabla hash de datos para completar el documento</param>
        public override void PopulateDocumentData(string sDocName, Hashtable htData)
        {
            // Declared outside the try so the finally can close whatever was loaded, even when a
            // later step throws.
            XComponent objDoc = null;

            // catch any exception and clean up everything!
            try
            {
                Globals.LogMessage("Populating data into document: " + FileUtils.GetFileName(sDocName));

                if (componentLoader == null)
                {
                    Globals.LogMessage("Cancelled, as componentLoader is null!");
                    // This early return still runs the finally; objDoc is still null there, so
                    // nothing is closed.
                    return;
                }


                // Set startup parameters
                unoidl.com.sun.star.beans.PropertyValue[] startupParams =
                    new unoidl.com.sun.star.beans.PropertyValue[1];
                startupParams[0] = new unoidl.com.sun.star.beans.PropertyValue();
                // Hidden keeps the office window from showing. ReadOnly is not set here, unlike
                // the text and print paths, because this path stores the file back.
                startupParams[0].Name = "Hidden";
                startupParams[0].Value = new uno.Any(true);

                //Launch an instance of Impress
                string sDocURL = "file:///" + sDocName;
                sDocURL = sDocURL.Replace("\\", "/");

                // "_blank" opens the file in a new frame of its own, which the finally closes
                // again.
                objDoc = componentLoader.loadComponentFromURL(sDocURL, "_blank", 0, startupParams);
               
                // obtengo DrawPages document
                unoidl.com.sun.star.drawing.XDrawPagesSupplier objPresDocSupp = (XDrawPagesSupplier)objDoc;
                unoidl.com.sun.star.drawing.XDrawPages objDrawPages = objPresDocSupp.getDrawPages();

                // Slides are visited by index. A presentation with no slides is stored unchanged.
                int ii = ((XIndexAccess)objDrawPages).getCount();
                for (int i = 0; i < ii; i++)
                {
                    uno.Any slideUnoAny = ((XIndexAccess)objDrawPages).getByIndex(i);
                    XDrawPage slide = (XDrawPage)slideUnoAny.Value;
                    XReplaceable objReplaceable = (XReplaceable)slide;
                    // One descriptor per slide is reused for every key; each pass overwrites the
                    // previous search and replace strings.
                    XReplaceDescriptor objReplDescr = objReplaceable.createReplaceDescriptor();

                    foreach (string key in htData.Keys)
                    {
                        // Keys are trimmed and bracketed, so the key " name " matches the
                        // placeholder [name] in the slide text.
                        string sKey = "[" + key.Trim() + "]";
                        // A null value replaces the placeholder with an empty string. Values that
                        // are not strings fail the cast and end the whole fill.
                        string sValue = htData[key] != null ? (string)htData[key] : string.Empty;

                        objReplDescr.setSearchString(sKey);
                        objReplDescr.setReplaceString(sValue);
                        // With SearchWords off, a placeholder is replaced even inside a longer
                        // word, as in "x[name]y".
                        objReplDescr.setPropertyValue("SearchWords", new uno.Any(false));
                        int iReplaced = objReplaceable.replaceAll(objReplDescr);
                    }
                }

                // a teminar, guardar documento
                XStorable objStore = (XStorable)objDoc;
                // Writes the document back to the URL it was loaded from, in the same format.
                objStore.store();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // cerrar documento de Impress (liberarlo)
                if (objDoc != null)
                {
                    XCloseable objCloser = (XCloseable)objDoc;
                    // With false, a close veto raises CloseVetoException instead of passing
                    // ownership on. Thrown inside finally, it would take the place of any
                    // exception already in flight.
                    objCloser.close(false);
                    objDoc = null;
                }
            }
        }

        /// <summary>
        /// Obtiene el texto total del documento OpenOffice Impress indicado
        /// </summary>
        /// <param name="sDocName">Nombre del documento a utilizar</param>
        /// <returns>Texto del documento</returns>
        public override string GetDocumentText(string sDocName)
        {
            // Declared outside the try so the finally closes the document on every path, including
            // the return below.
            XComponent objDoc = null;

            // catch any exception and clean up everything!
            try
            {
                Globals.LogMessage("Getting text of document: " + FileUtils.GetFileName(sDocName));

                if (componentLoader == null)
                {
                    Globals.LogMessage("Cancelled, as componentLoader is null!");
                    return string.Empty;
                }


                // Set startup parameters
                unoidl.com.sun.star.beans.PropertyValue[] startupParams =
                    new unoidl.com.sun.star.beans.PropertyValue[2];
                startupParams[0] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[0].Name = "Hidden";
                startupParams[0].Value = new uno.Any(true);
                startupParams[1] = new unoidl.com.sun.star.beans.PropertyValue();
                // The file is only read here, so it is opened read-only and never stored.
                startupParams[1].Name = "ReadOnly";
                startupParams[1].Value = new uno.Any(true);

                //Launch an instance of Impress
                string sDocURL = "file:///" + sDocName;
                sDocURL = sDocURL.Replace("\\", "/");

                objDoc = componentLoader.loadComponentFromURL(sDocURL, "_blank", 0, startupParams);

                // obtengo DrawPages document
                unoidl.com.sun.star.drawing.XDrawPagesSupplier objPresDocSupp = (XDrawPagesSupplier)objDoc;
                unoidl.com.sun.star.drawing.XDrawPages objDrawPages = objPresDocSupp.getDrawPages();

                // el adn del texto del docuemnto
                StringBuilder text = new StringBuilder();

                int ii = ((XIndexAccess)objDrawPages).getCount();
                for (int i = 0; i < ii; i++)
                {
                    uno.Any slideUnoAny = ((XIndexAccess)objDrawPages).getByIndex(i);
                    XDrawPage slide = (XDrawPage)slideUnoAny.Value;
                    // Slides with no shapes are skipped before the inner index loop.
                    if (slide.hasElements())
                    {
                        int jj = ((XIndexAccess)slide).getCount();
                        for (int j = 0; j < jj; j++)
                        {
                            uno.Any shapeUnoAny = ((XIndexAccess)slide).getByIndex(j);
                            // Only elements whose Any is typed as XShape are looked at.
                            if (shapeUnoAny.Type.Equals(typeof(XShape)))
                            {
                                XShape shape = (XShape)shapeUnoAny.Value;
                                // Shapes without text support give null here and add nothing.
                                XText xText = shapeUnoAny.Value as XText;

                                // if it is a text-shape
                                if (xText != null)
                                {
                                    string txt = xText.getString();
                                    if (txt != null && txt.Length > 0)
                                    {
                                        // A blank line separates the texts of consecutive shapes.
                                        // For example, "Title" and "Body" become
                                        // "Title\r\n\r\nBody". Empty shapes add no separator.
                                        if (text.Length > 0) text.Append("\r\n\r\n");
                                        text.Append(txt);
                                    }
                                }
                            }
                        }
                    }
                }

                // The string is complete before the finally closes the document.
                return text.ToString();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // cerrar documento de Impress (liberarlo)
                if (objDoc != null)
                {
                    XCloseable objCloser = (XCloseable)objDoc;
                    objCloser.close(false);
                    objDoc = null;
                }
            }
        }

        /// <summary>
        /// Imprime un documento en la impresora indicada
        /// </summary>
        /// <param name="sDocName">Nombre del documento a imprimir</param>
        /// <param name="settings">Settings de la drivar de impresion a utilizar</param>
        public override void PrintDocument(string sDocName, PrinterSettings settings)
        {
            XComponent objDoc = null;

            // catch any exception and clean up everything!
            try
            {
                Globals.LogMessage("Printing document: " + FileUtils.GetFileName(sDocName));

                if (componentLoader == null)
                {
                    Globals.LogMessage("Cancelled, as componentLoader is null!");
                    return;
                }


                // Set startup parameters
                unoidl.com.sun.star.beans.PropertyValue[] startupParams =
                    new unoidl.com.sun.star.beans.PropertyValue[2];
                startupParams[0] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[0].Name = "Hidden";
                startupParams[0].Value = new uno.Any(true);
                startupParams[1] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[1].Name = "ReadOnly";
                startupParams[1].Value = new uno.Any(true);

                //Launch an instance of Impress
                string sDocURL = "file:///" + sDocName;
                sDocURL = sDocURL.Replace("\\", "/");

                objDoc = componentLoader.loadComponentFromURL(sDocURL, "_blank", 0, startupParams);

                // print document with the given printer settings
                XPrintable printable = (XPrintable)objDoc;

                // The same array variable is reused for the printer arguments and then for the
                // print arguments.
                startupParams = new unoidl.com.sun.star.beans.PropertyValue[1];
                startupParams[0] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[0].Name = "Name";
                // Only the printer name, copy count and collation are taken from the .NET
                // PrinterSettings.
                startupParams[0].Value = new uno.Any(settings.PrinterName);
                printable.setPrinter(startupParams);

                // Print it
                startupParams = new unoidl.com.sun.star.beans.PropertyValue[3];
                startupParams[0] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[0].Name = "CopyCount";
                startupParams[0].Value = new uno.Any(settings.Copies);
                startupParams[1] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[1].Name = "Collate";
                startupParams[1].Value = new uno.Any(settings.Collate);
                startupParams[2] = new unoidl.com.sun.star.beans.PropertyValue();
                startupParams[2].Name = "Wait";
                // Wait makes print() return only after the job is handed over, so the finally does
                // not close the document while it is still printing.
                startupParams[2].Value = new uno.Any(true);
                printable.print(startupParams);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // cerrar documento de Impress (liberarlo)
                if (objDoc != null)
                {
                    XCloseable objCloser = (XCloseable)objDoc;
                    objCloser.close(false);
                    objDoc = null;
                }
            }
        }


        #endregion

        /// <summary>
        /// Process names are given without ".exe". If any of these is running, the tracker treats
        /// the editor as still open.
        /// </summary>
        public override List<string> GetExtraProcNames()
        {
            List<string> procs = new List<string>();
            procs.Add("soffice");
            procs.Add("soffice.bin");
            return procs;
        }

        /// <summary>
        /// True means the tracker does not save on each write. It saves once after the editor is
        /// gone.
        /// </summary>
        public override bool IsSaveDocumentOnDeleteOnly()
        {
            return true;
        }
    }
}
