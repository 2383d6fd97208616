-- The customer groups of a promotion and their test (PromotionDA); CustomerGroupDA reads it to keep a
-- group in use from being deleted.
CREATE TABLE PROM_CUST_GRP_REL (
    PCGR_PROM_ID int NOT NULL,
    PCGR_GRP_KEY int NOT NULL,
    PCGR_TEST_FLG smallint NULL,
    PCGR_STATUS_FLG smallint NULL,
    PCGR_TEST_PCT int NULL,
    PCGR_TEST_SDT datetime NULL,
    PCGR_TEST_EDT datetime NULL,
    PCGR_DESELECT smallint NULL
)
