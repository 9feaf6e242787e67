/*
 * Two adapters give a DataRowCollection and an IList the same IDataSocket shape, a Count and a
 * read-only integer indexer, so consumers can read rows or plain objects by position without
 * knowing which collection backs them.
 */
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace belvitor.gui.components
{
    public class DataRowCollectionSocket : IDataSocket
    {
        /// <summary>
        /// This field is public and can be reassigned, and Count and the indexer read whatever
        /// collection it holds at call time, so no snapshot is taken.
        /// </summary>
        public DataRowCollection Data;
        public DataRowCollectionSocket(DataRowCollection data)
        {
            Data = data;
        }

        public int Count
        {
            get
            {
                return Data.Count;
            }
        }

        public object this[int index]
        {
            get
            {
                // Returns the DataRow itself as object, and range checking is left to the wrapped
                // collection.
                return Data[index];
            }
        }
    }

    public class DataObjCollectionSocket : IDataSocket
    {
        public IList dataList;

        public DataObjCollectionSocket(IList dataList)
        {
            this.dataList = dataList;
        }

        public int Count
        {
            get
            {
                return dataList.Count;
            }
        }

        public object this[int index]
        {
            get
            {
                return dataList[index];
            }
        }
    }
}
