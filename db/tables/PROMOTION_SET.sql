-- 促销与营销活动的设置 (PromotionSetBL)：到期是否自动结束 (1 是)；一行，无行时按 0
CREATE TABLE PROMOTION_SET (
    PROMOTION_SET int NULL,
    MARKETING_SET int NULL
)
