-- Mail reports of a flow, deleted by flow id.
CREATE TABLE MAIL_STATION (
    FlowID int NOT NULL PRIMARY KEY
)
