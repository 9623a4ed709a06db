/*
 * Record stores kept in one XML document, RMS.xml resolved through TransXUtils.qualifyPath.
 * initRMS loads it once, and saveRMS rewrites the whole file after each change. Each store is a
 * RecordStore element with name, version, timestamp and next attributes, holding Record children
 * with id, size and Base64 text. Opening a store shares one instance per name through
 * sm_openStores with a reference count, and the last close detaches it. All access locks
 * sm_rmsDoc, which the static entry points create through initRMS before any instance exists.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;

namespace javax.microedition.rms {
    public class RecordStore {
        /// <summary>
        /// Ids come from the store's next attribute: with next="3" the record gets id 3, next
        /// becomes 4 and 3 is returned. Deleted ids are not reused because next only grows.
        /// </summary>
        public int addRecord(sbyte[] data, int offset, int numBytes) {
            lock (sm_rmsDoc) {
                isOpen();

                // Encodes only the bytes from offset to offset+numBytes of the converted copy of
                // data.
                string encoded = Convert.ToBase64String(com.welbetix.blue.Util.convertBytes(data), offset, numBytes);

                int nextid = Int32.Parse(m_recordStoreNode.GetAttribute(XML_STORE_NEXT));

                XmlElement record;
                record = sm_rmsDoc.CreateElement(XML_RECORD_TAG);
                record.SetAttribute(XML_RECORD_ID, nextid.ToString());
                record.SetAttribute(XML_RECORD_SIZE, numBytes.ToString());
                record.InnerText = encoded;

                m_recordStoreNode.AppendChild(record);

                nextid++;
                m_recordStoreNode.SetAttribute(XML_STORE_NEXT, nextid.ToString());

                // Version and timestamp are updated before saving, so the written file holds them.
                stamp();

                saveRMS();
                return nextid - 1;
            }
        }

        /// <summary>
        /// Returns without storing the listener.
        /// </summary>
        public void addRecordListener(RecordListener listener) {
        }

        /// <summary>
        /// Each open adds one reference, and only the last close removes the store from
        /// sm_openStores, saves, and clears the node so later calls fail in isOpen. A close with
        /// the count already at 0 does nothing.
        /// </summary>
        public void closeRecordStore() {
            lock (sm_rmsDoc) {
                if (m_refCount > 0) {
                    m_refCount--;

                    if (m_refCount < 1) {
                        // Keyed by the name attribute, the same key findInstanceForName adds
                        // under.
                        sm_openStores.Remove(m_recordStoreNode.GetAttribute(XML_STORE_NAME));
                        saveRMS();
                        m_recordStoreNode = null;
                    }
                }
            }
        }

        public void deleteRecord(int recordId) {
            lock (sm_rmsDoc) {
                isOpen();

                XmlElement rec = findRecord(recordId);
                if (rec == null)
                    throw new InvalidRecordIDException();

                // The removal is stamped and saved right away.
                m_recordStoreNode.RemoveChild(rec);

                stamp();

                saveRMS();
            }
        }

        public RecordEnumeration enumerateRecords(RecordFilter filter,
            RecordComparator comparator, bool keepUpdated) {
            isOpen();
            return null;
        }

        public long getLastModified() {
            long ret;

            lock (sm_rmsDoc) {
                isOpen();
                // Milliseconds from java.lang.System.currentTimeMillis, written by stamp or at
                // creation.
                ret = Int64.Parse(m_recordStoreNode.GetAttribute(XML_STORE_STAMP));
            }

            return ret;
        }

        public java.lang.String getName() {
            java.lang.String ret;

            lock (sm_rmsDoc) {
                isOpen();
                ret = new java.lang.String(m_recordStoreNode.GetAttribute(XML_STORE_NAME));
            }

            return ret;
        }

        public int getNextRecordID() {
            int ret;

            lock (sm_rmsDoc) {
                isOpen();
                // The id the next addRecord will assign; a new store starts at 1.
                ret = Int32.Parse(m_recordStoreNode.GetAttribute(XML_STORE_NEXT));
            }

            return ret;
        }

        public int getNumRecords() {
            XmlNodeList recordNodes;
            int ret;

            lock (sm_rmsDoc) {
                isOpen();
                // Counts Record elements under the store node.
                recordNodes = m_recordStoreNode.GetElementsByTagName(XML_RECORD_TAG);
                ret = recordNodes.Count;
            }

            return ret;
        }

        public sbyte[] getRecord(int recordId) {
            lock (sm_rmsDoc) {
                isOpen();

                XmlElement rec = findRecord(recordId);
                if (rec == null)
                    throw new InvalidRecordIDException();

                // Decodes the Base64 text and converts it back to signed bytes, so the length
                // equals the numBytes stored.
                sbyte[] ret = com.welbetix.blue.Util.convertBytes(Convert.FromBase64String(rec.InnerText));

                return ret;
            }
        }

        /// <summary>
        /// Copies the record into buffer at offset and returns its length; with a 10-byte buffer,
        /// offset 4 and a 7-byte record, 6 &lt; 7 throws ArrayIndexOutOfBoundsException.
        /// </summary>
        public int getRecord(int recordId, sbyte[] buffer, int offset) {
            sbyte[] b = getRecord(recordId);

            if (buffer.Length - offset < b.Length)
                throw new java.lang.ArrayIndexOutOfBoundsException();

            Array.Copy(b, 0, buffer, offset, b.Length);
            return b.Length;
        }

        public int getRecordSize(int recordId) {
            XmlElement rec;
            int ret;

            lock (sm_rmsDoc) {
                isOpen();

                // An unknown id leaves rec null, so this method throws InvalidRecordIDException.
                rec = findRecord(recordId);
                if (rec == null)
                    throw new InvalidRecordIDException();
                ret = Int32.Parse(rec.GetAttribute(XML_RECORD_SIZE));
            }

            return ret;
        }

        /// <summary>
        /// Sums the size attributes, meaning data bytes and not the longer Base64 text; records of
        /// 10 and 20 bytes give 30.
        /// </summary>
        public int getSize() {
            int size;
            XmlNodeList recordNodes;

            lock (sm_rmsDoc) {
                isOpen();
                size = 0;

                recordNodes = m_recordStoreNode.GetElementsByTagName(XML_RECORD_TAG);
                foreach (XmlElement rec in recordNodes) {
                    size += Int32.Parse(rec.GetAttribute(XML_RECORD_SIZE));
                }
            }

            return size;
        }

        public int getSizeAvailable() {
            // Reports int.MaxValue regardless of disk space.
            return int.MaxValue;
        }

        public int getVersion() {
            int ret;

            lock (sm_rmsDoc) {
                isOpen();
                // 0 at creation and raised by 1 on each stamp.
                ret = Int32.Parse(m_recordStoreNode.GetAttribute(XML_STORE_VERSION));
            }

            return ret;
        }

        public void removeRecordListener(RecordListener listener) {
        }

        public void setMode(int authmode, bool writable) {
            // Throws whatever the arguments.
            throw new java.lang.SecurityException("Record store sharing not supported");
        }

        /// <summary>
        /// Replaces the data and size of an existing record in place, keeping its id.
        /// </summary>
        public void setRecord(int recordId, sbyte[] newData, int offset,
            int numBytes) {
            lock (sm_rmsDoc) {
                isOpen();

                XmlElement rec = findRecord(recordId);
                if (rec == null)
                    throw new InvalidRecordIDException();

                string encoded = Convert.ToBase64String(com.welbetix.blue.Util.convertBytes(newData), offset, numBytes);

                rec.SetAttribute(XML_RECORD_SIZE, numBytes.ToString());
                rec.InnerText = encoded;

                stamp();

                saveRMS();
            }
        }

        /// <summary>
        /// Accepted by the four-argument openRecordStore, which ignores them.
        /// </summary>
        public static int AUTHMODE_PRIVATE = 0;
        public static int AUTHMODE_ANY = 1;

        private const string RMS_FILE_NAME = "RMS.xml";

        private const string XML_RMS_ROOT = "RMS";
        private const string XML_STORE_TAG = "RecordStore";

        private const string XML_STORE_NAME = "name";
        private const string XML_STORE_VERSION = "version";
        private const string XML_STORE_STAMP = "timestamp";
        private const string XML_STORE_NEXT = "next";

        private const string XML_RECORD_TAG = "Record";
        private const string XML_RECORD_ID = "id";
        private const string XML_RECORD_SIZE = "size";

        private XmlElement m_recordStoreNode;
        /// <summary>
        /// Number of opens not yet closed on this shared instance.
        /// </summary>
        private int m_refCount;

        /// <summary>
        /// The single document for all stores, also the object every lock uses.
        /// </summary>
        private static XmlDocument sm_rmsDoc;
        /// <summary>
        /// Maps a store name to its open RecordStore instance.
        /// </summary>
        private static Hashtable sm_openStores;

        public static void deleteRecordStore(java.lang.String recordStoreName) {
            initRMS();

            lock (sm_rmsDoc) {
                if (sm_openStores.ContainsKey(recordStoreName.m_string)) {
                    // Forbid deleting the record store if it is open
                    throw new RecordStoreException((java.lang.String)"Cannot delete record store while it is open: " + recordStoreName);
                }

                // Store lookup matches the first element whose name equals the argument.
                XmlElement rms = null;
                XmlNodeList storeNodes;

                storeNodes = sm_rmsDoc.DocumentElement.GetElementsByTagName(XML_STORE_TAG);
                foreach (XmlElement store in storeNodes) {
                    if (recordStoreName.m_string.Equals(store.GetAttribute(XML_STORE_NAME))) {
                        rms = store;
                        break;
                    }
                }

                if (rms == null) {
                    throw new RecordStoreNotFoundException(recordStoreName);
                }

                sm_rmsDoc.DocumentElement.RemoveChild(rms);

                saveRMS();
            }
        }

        /// <summary>
        /// Returns names in document order, or an empty array when no store exists.
        /// </summary>
        public static java.lang.String[] listRecordStores() {
            ArrayList stores = new ArrayList();
            XmlNodeList storeNodes;

            initRMS();

            lock (sm_rmsDoc) {
                storeNodes = sm_rmsDoc.DocumentElement.GetElementsByTagName(XML_STORE_TAG);
                foreach (XmlElement store in storeNodes) {
                    stores.Add(new java.lang.String(store.GetAttribute(XML_STORE_NAME)));
                }
            }

            return (java.lang.String[])stores.ToArray(typeof(java.lang.String));
        }

        public static RecordStore openRecordStore(java.lang.String recordStoreName,
                bool createIfNecessary) {
            initRMS();
            RecordStore recordStore = findInstanceForName((string)recordStoreName, createIfNecessary);

            // Null means no store has that name and creation was not requested.
            if (recordStore == null) {
                throw new RecordStoreNotFoundException();
            }

            return recordStore;
        }

        /// <summary>
        /// authmode and writable are ignored.
        /// </summary>
        public static RecordStore openRecordStore(java.lang.String recordStoreName,
            bool createIfNecessary, int authmode, bool writable) {
            return openRecordStore(recordStoreName, createIfNecessary);
        }

        /// <summary>
        /// vendorName and suiteName are ignored, and the store is opened without being created.
        /// </summary>
        public static RecordStore openRecordStore(java.lang.String recordStoreName,
            java.lang.String vendorName, java.lang.String suiteName) {
            return openRecordStore(recordStoreName, false);
        }

        /// <summary>
        /// A new instance starts with one reference for the caller that opened it.
        /// </summary>
        private RecordStore(XmlElement storeNode) {
            m_recordStoreNode = storeNode;
            m_refCount = 1;
        }

        /// <summary>
        /// Throws RecordStoreNotOpenException once the last close has cleared the node.
        /// </summary>
        private void isOpen() {
            if (m_recordStoreNode == null) {
                throw new RecordStoreNotOpenException();
            }
        }

        /// <summary>
        /// Raises the version by one, for example "4" to "5", and sets the timestamp to the current
        /// time.
        /// </summary>
        private void stamp() {
            m_recordStoreNode.SetAttribute(XML_STORE_VERSION, Convert.ToString(Int32.Parse(m_recordStoreNode.GetAttribute(XML_STORE_VERSION)) + 1));
            m_recordStoreNode.SetAttribute(XML_STORE_STAMP, java.lang.System.currentTimeMillis().ToString());
        }

        /// <summary>
        /// Linear scan returning the first Record whose id attribute matches, or null; callers turn
        /// null into InvalidRecordIDException.
        /// </summary>
        private XmlElement findRecord(int recordId) {
            XmlNodeList recordNodes = m_recordStoreNode.GetElementsByTagName(XML_RECORD_TAG);
            XmlElement ret = null;

            foreach (XmlElement rec in recordNodes) {
                if (recordId == Int32.Parse(rec.GetAttribute(XML_RECORD_ID))) {
                    ret = rec;
                    break;
                }
            }

            return ret;
        }

        private static RecordStore findInstanceForName(string name, bool create) {
            RecordStore ret;
            XmlElement storeNode = null;
            XmlNodeList storeNodes;

            lock (sm_rmsDoc) {
                ret = null;

                // An already open store returns the same instance with its count raised, so each
                // opener must close once.
                if (sm_openStores.ContainsKey(name)) {
                    ret = (RecordStore)sm_openStores[name];
                    ret.m_refCount++;

                    return ret;
                }

                storeNodes = sm_rmsDoc.DocumentElement.GetElementsByTagName(XML_STORE_TAG);
                foreach (XmlElement store in storeNodes) {
                    if (name.Equals(store.GetAttribute(XML_STORE_NAME))) {
                        storeNode = store;
                        break;
                    }
                }

                // A new store starts at version 0 with next id 1 and is saved at once, so it
                // exists in the file even with no records.
                if (create && storeNode == null) {
                    storeNode = sm_rmsDoc.CreateElement(XML_STORE_TAG);

                    storeNode.SetAttribute(XML_STORE_NAME, name);
                    storeNode.SetAttribute(XML_STORE_VERSION, "0");
                    storeNode.SetAttribute(XML_STORE_STAMP, java.lang.System.currentTimeMillis().ToString());
                    storeNode.SetAttribute(XML_STORE_NEXT, "1");

                    sm_rmsDoc.DocumentElement.AppendChild(storeNode);

                    saveRMS();
                }

                if (storeNode != null) {
                    ret = new RecordStore(storeNode);
                    sm_openStores.Add(name, ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Only the first call loads the file. If it is missing or unreadable, which includes
        /// XmlException as a SystemException, a new document with a declaration and an empty RMS
        /// root is used.
        /// </summary>
        private static void initRMS() {
            if (sm_rmsDoc == null) {
                sm_openStores = new Hashtable();
                sm_rmsDoc = new XmlDocument();

                FileStream fs = null;

                try {
                    // Keeps the file's whitespace when it is loaded and saved again.
                    sm_rmsDoc.PreserveWhitespace = true;

                    string path = java.lang.TransXUtils.qualifyPath(RMS_FILE_NAME);
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sm_rmsDoc.Load(fs);
                } catch (SystemException) {
                    XmlNode docNode = sm_rmsDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                    // A null reference node puts the declaration first, and the root element goes
                    // after it.
                    sm_rmsDoc.InsertAfter(docNode, null);
                    sm_rmsDoc.InsertAfter(sm_rmsDoc.CreateElement(XML_RMS_ROOT), docNode);
                } finally {
                    if (fs != null)
                        fs.Close();
                }
            }
        }

        /// <summary>
        /// FileMode.Create truncates and rewrites the whole file. An exception while writing is
        /// caught and ignored, so callers return normally with only the in-memory document changed.
        /// </summary>
        private static void saveRMS() {
            if (sm_rmsDoc != null) {
                FileStream fs = null;

                try {
                    string path = java.lang.TransXUtils.qualifyPath(RMS_FILE_NAME);
                    fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
                    sm_rmsDoc.Save(fs);
                } catch (SystemException) {
                } finally {
                    if (fs != null)
                        fs.Close();
                }
            }
        }
    }
}
