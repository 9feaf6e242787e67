/*
 * Event arguments that carry either a list together with its count, or a count alone; a null list
 * gives a count of 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Win32;
using NHibernate;



namespace belvitor.gui.tracker
{
  /// <summary>
  /// It's a simple class that represent System.EventArgs with
  /// datalist instance
  /// </summary>
  class ListEventArgs : EventArgs
  {
    private int dataCount;
    private IList dataList = new ArrayList();
    internal ListEventArgs(IList dataList)
    {
      this.dataList = dataList;
      dataCount = dataList == null ? 0 : dataList.Count;
    }
    
    /// <summary>
    /// The count-only constructor leaves DataList as the empty ArrayList from the field
    /// initializer, not null.
    /// </summary>
    internal ListEventArgs(int dataCount)
    {
      this.dataCount = dataCount;
    }
    
    internal IList DataList
    {
      get {return dataList;}
      set {dataList = value;}
    }
    internal int DataCount
    {
      get {return dataCount;}
      set {dataCount = value;}
    }
  }


}
