-- Merges customer @SourceCustKey into @DestCustKey (CustomerDA.MergerCust, after Customer.MergerCust has written the
-- merged values into the kept customer): the source's records go to the kept customer, then the source is deleted.
-- @ReturnValue 0 = done, 1 = the source does not exist, 2 = the kept customer does not exist.
CREATE PROCEDURE CustMerger
    @SourceCustKey nvarchar(18),
    @DestCustKey nvarchar(18),
    @ReturnValue int OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    IF NOT EXISTS (SELECT 1 FROM CUST WHERE CUST_KEY = @SourceCustKey)
    BEGIN
        SET @ReturnValue = 1
        RETURN
    END
    IF NOT EXISTS (SELECT 1 FROM CUST WHERE CUST_KEY = @DestCustKey)
    BEGIN
        SET @ReturnValue = 2
        RETURN
    END
    UPDATE CUST_CONTACTMAN SET CCM_CUST_KEY = @DestCustKey WHERE CCM_CUST_KEY = @SourceCustKey
    UPDATE CUST_ADDR SET CA_CUST_KEY = @DestCustKey WHERE CA_CUST_KEY = @SourceCustKey
    UPDATE CUST_PHONES SET CPH_CUST_KEY = @DestCustKey WHERE CPH_CUST_KEY = @SourceCustKey
    UPDATE CUST_EMAILS SET CE_CUST_KEY = @DestCustKey WHERE CE_CUST_KEY = @SourceCustKey
    UPDATE CUST_COMMENTS SET CCO_CUST_KEY = @DestCustKey WHERE CCO_CUST_KEY = @SourceCustKey
    UPDATE CUST_ALERTS SET CAL_CUST_KEY = @DestCustKey WHERE CAL_CUST_KEY = @SourceCustKey
    UPDATE CUST_INCOME SET CI_CUST_KEY = @DestCustKey WHERE CI_CUST_KEY = @SourceCustKey
    UPDATE CUST_OTHER_NAMES SET CN_CUST_KEY = @DestCustKey WHERE CN_CUST_KEY = @SourceCustKey
    UPDATE CUST_COMMUNICATION SET CC_CUST_KEY = @DestCustKey WHERE CC_CUST_KEY = @SourceCustKey
    UPDATE CUST_COMMUNICATION SET CCMM_CUST_KEY = @DestCustKey WHERE CCMM_CUST_KEY = @SourceCustKey
    UPDATE CUST_COMPLAINTS SET CCMP_CUST_KEY = @DestCustKey WHERE CCMP_CUST_KEY = @SourceCustKey
    UPDATE CUST_CONSULTATION SET CCN_CUST_KEY = @DestCustKey WHERE CCN_CUST_KEY = @SourceCustKey
    UPDATE CUST_VISIT SET CV_CUST_KEY = @DestCustKey WHERE CV_CUST_KEY = @SourceCustKey
    UPDATE CUST_DEAL_SERVICE SET CDS_CUST_KEY = @DestCustKey WHERE CDS_CUST_KEY = @SourceCustKey
    -- the relations keyed by the customer: the kept customer takes those he does not have yet
    UPDATE CUST_CCM_REL SET CUST_KEY = @DestCustKey WHERE CUST_KEY = @SourceCustKey
        AND CCM_KEY NOT IN (SELECT CCM_KEY FROM CUST_CCM_REL WHERE CUST_KEY = @DestCustKey)
    UPDATE CUST_CUST_GRP_REL SET CGR_CUST_KEY = @DestCustKey WHERE CGR_CUST_KEY = @SourceCustKey
        AND CGR_GRP_KEY NOT IN (SELECT CGR_GRP_KEY FROM CUST_CUST_GRP_REL WHERE CGR_CUST_KEY = @DestCustKey)
    DELETE FROM CUST_CCM_REL WHERE CUST_KEY = @SourceCustKey
    DELETE FROM CUST_CUST_GRP_REL WHERE CGR_CUST_KEY = @SourceCustKey
    DELETE FROM CUST_HOBBY WHERE CUST_KEY = @SourceCustKey
    DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = @SourceCustKey
    DELETE FROM CUST_PERS WHERE PER_CUST_KEY = @SourceCustKey
    DELETE FROM CUST_NON_PERS WHERE NP_CUST_KEY = @SourceCustKey
    DELETE FROM CUST WHERE CUST_KEY = @SourceCustKey
    SET @ReturnValue = 0
END
