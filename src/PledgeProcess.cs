using System;

namespace FT.PGBL.PledgeProcess
{
    public class PledgeProcess
    {
        // What the page records of a depository's pledge response when processing it fails.
        public class CDSLPledgeResponse
        {
            public String status, depository, reqId;
        }
    }
}
