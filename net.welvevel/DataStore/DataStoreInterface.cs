using System;

namespace net.welvevel.DataStore {
    /// <summary>
    /// Inside net.welvevel the name DataStore resolves to the namespace, so code there must write
    /// DataStore.DataStore for this interface. ReadDataStore and SetDataStore report success
    /// through their bool result, but WriteDataStore returns nothing, so a caller can only learn of
    /// a failed write through GetDataStoreState or GetMessage, if the implementation sets them. The
    /// state is set from outside through SetDataStoreState and is not changed by any method
    /// declared here, so the caller sets it before a read or write for the implementation to act
    /// on.
    /// </summary>
    public interface DataStore {

        /**
        * \brief Read the DataStore if various types from the destination
        * 
        * This Method will read the DataStore if varoius types from the destination where
        * it is saved. The DataStore can be everything (Database, File, Registry)
        * 
        * \return True if reading was successfull otherwise false
        */
        bool ReadDataStore();

        /**
        * \brief Save the DataStore to a destination
        * 
        * This Method will write the DataStore of varoius types to a destination where
        * it should be saved.
        */
        void WriteDataStore();

        /**
        * \brief Return the DataStore as a array of byte
        * 
        * This Method will return the DataStore as a array of byte
        * 
        * \return Array of byte of type byte[] from which represents the DataStore
        */
        byte[] GetDataStore();

        /**
        * \brief Set the DataStore as which should be used
        * 
        * This Method will set the DataStore with which the other methosds will work.
        * The format of the DataStore must be known by the derived Type of DataStore 
        * to work
        * 
        * \param b Array of type byte[] which represents the DataStore
        *  
        * \return True if DataStore was set otherwise false
        */
        bool SetDataStore(byte[] b);

        /**
        * \brief Sets the State of the DataStore
        * 
        * This method will set the State of the Datestore variable DataStoreState. With this
        * function the Derived Type of the DataStore can make descisions it needs to work correct
        * 
        * \param State State the Datastore should have at a moment
        */
        void SetDataStoreState(DataStoreState State);

        /**
        * \brief Return the State the Datastore has at a moment
        * 
        * This method will return the DataStoreState in which the DataStore is at the moment
        * 
        * \return DataStoreState in which the Datastore is at the moment
        */
        DataStoreState GetDataStoreState();
        /**
        * \brief Return the Message that a process in the DataStore sends
        * 
        * This method will return the message (C# string)
        * from the processes to the client
        *
        * \return Message from Processes in the DataStore
        */
        string GetMessage();
    }

    /**
    * \brief Enumeration with different DataStoreStates
    * 
    * This enumeration describes the different states a DataStore can have
    */
    public enum DataStoreState
    {
        /**
        * Convert means that the DataStore should be converted
        * from the Storage format to the internal format
        */
        Convert,

        /**
        * Read means that the DataStore should be read
        * from the Storage format to the internal format but
        * does not need to be converted
        */
        Read,

        /**
        * Write means that the DataStore should be written
        */
        Write,

        /**
        * Nothing says that no Action chould be taken with the DataStore
        */
        Nothing,

        /**
        * Error means that a error occurred while processing the DataStore
        */
        Error
    }
}
