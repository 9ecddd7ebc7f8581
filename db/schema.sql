-- NetNet payment gateway (PG/PGW/WA) and ODIN manager (OM) tables.
-- The same schema is loaded into both databases (netnet and netnet_om).
-- Amounts are kept in paise; the views return rupees.

-- Reference numbers (stp_GetUniqueID, clsPGFundAllocation.UniqueRefrenceNo)
create sequence ref_no_seq start 1;

-- ODIN managers: address, the manager's dealer id (stp_GetManagerDealerID), status (0 = running)
create table managers (
    nmanagerid      integer primary key,
    smanagerip      text not null,
    sdealerid       text not null,
    nstatus         integer not null default 0
);

-- Clients (sign-in, FT.TradingBL.User, stp_GetDealerCodeDetails)
create table users (
    sclientid           text not null,
    sgroupid            text not null,
    spassword           text not null,
    bodinuser           boolean not null default false,
    bloginthroughodin   boolean not null default false,
    smanagerversion     text not null default '',
    sdealercode         text not null default '',
    sgroupcode          text not null default '',
    nmanagerid          integer references managers,
    ssessionid          text not null default '',
    primary key (sclientid, sgroupid)
);

-- Products a user is allowed (User.ProductsAllowed: key sproductid, value sproductname;
-- 1 = NetNet, 2 = Mutual Fund, 3 = IPO)
create table user_products (
    sclientid       text not null,
    sgroupid        text not null,
    sproductid      text not null,
    sproductname    text not null,
    primary key (sclientid, sgroupid, sproductid)
);

-- Fund products (7 = IPO, 8 = Mutual Fund are kept by the gateway, the others by the ODIN manager)
-- sstatus 'A' = active; bodin = product shown to ODIN users only; dtcutofftime 'HH:mm' (withdrawal cut-off)
create table product_master (
    nproductid      integer primary key,
    sproductname    text not null,
    dtcutofftime    text not null default '23:59',
    bodin           boolean not null default false,
    nsequenceid     integer not null default 0,
    sstatus         text not null default 'A'
);

-- Products a user type may allocate from / withdraw from (stp_FundAllocConfig...)
-- susertype 'odin_user' / 'non_odinuser'
create table fund_alloc_config (
    susertype       text not null,
    nfromproductid  integer not null references product_master,
    ballocation     boolean not null default true,
    bwithdrawal     boolean not null default true,
    primary key (susertype, nfromproductid)
);

-- Product a fund can be moved to from a product
create table move_to_product_map (
    nfromproductid  integer not null references product_master,
    ntoproductid    integer not null references product_master,
    sstatus         text not null default 'A',
    primary key (nfromproductid, ntoproductid)
);

-- Exchange periodicities of the ODIN manager (Reports.GetPeriodicites, GetSegmentForMarginReport)
create table periodicity_master (
    nperiodicity        bigint primary key,
    speriodicityname    text not null,
    nmarketsegmentid    integer not null
);

-- Product <-> periodicity for a manager version (stp_GetMappedPeriodicity)
create table product_periodicity_map (
    nproductid          integer not null references product_master,
    smanagerversion     text not null,
    npgperiodicityid    bigint not null references periodicity_master,
    primary key (nproductid, smanagerversion, npgperiodicityid)
);

-- The ODIN manager's client limits per periodicity (paise): available = nlimit - nutilized
create table client_limits (
    sclientid       text not null,
    sgroupid        text not null,
    nperiodicity    bigint not null references periodicity_master,
    nlimit          numeric(18,2) not null default 0,
    nutilized       numeric(18,2) not null default 0,
    primary key (sclientid, sgroupid, nperiodicity)
);

-- Balances of the products the gateway keeps (MF, IPO, trading balance as last updated), paise
create table product_balances (
    sclientid       text not null,
    sgroupid        text not null,
    nproductid      integer not null,
    nbalance        numeric(18,2) not null default 0,
    primary key (sclientid, sgroupid, nproductid)
);

-- Requests.  sstatus of withdrawals: 'P' pending/initiated, 'A' accepted, 'R' rejected
create table fund_withdrawal_requests (
    nrequestid          serial primary key,
    nfromproductid      integer not null,
    ntoproductid        integer not null,
    sclientid           text not null,
    namount             numeric(18,2) not null,
    sreferenceno        text not null,
    suserid             text not null,
    sgroupid            text not null,
    sremarks1           text not null default '',
    sremarks2           text not null default '',
    bsendtoodin         boolean not null default true,
    bloginthroughodin   boolean not null default false,
    bbackoffice         boolean not null default false,
    smanagerversion     text not null default '',
    sbankid             text not null default '',
    saccountno          text not null default '',
    sstatus             text not null default 'P',
    dtrequest           timestamp not null default now()
);

create table fund_allocation_requests (
    nrequestid      serial primary key,
    nproductid      integer not null,
    sclientid       text not null,
    namount         numeric(18,2) not null,
    sreferenceno    text not null,
    stype           text not null,
    suserid         text not null,
    sgroupid        text not null,
    nperiodicity    bigint not null,
    nstatus         integer not null default 0,
    dtrequest       timestamp not null default now()
);

-- Moves between gateway-kept product balances (stp_PGMoveFunds)
create table fund_moves (
    nmoveid         serial primary key,
    nfromproductid  integer not null,
    ntoproductid    integer not null,
    sclientid       text not null,
    namount         numeric(18,2) not null,
    sreferenceno    text not null,
    stype           text not null,
    suserid         text not null,
    sgroupid        text not null,
    dtmove          timestamp not null default now()
);

-- Periodicity-to-periodicity moves: leg 'F' (from, debit) and leg 'T' (to, credit), same reference.
-- nstatus: 0 = sent, 1 = accepted by the manager, 2 = rejected
create table periodicity_requests (
    nrequestid          serial primary key,
    sleg                text not null,
    nperiodicity        bigint not null,
    speriodicityname    text not null,
    sclientid           text not null,
    namount             numeric(18,2) not null,
    sreferenceno        text not null,
    suserid             text not null,
    sgroupid            text not null,
    nstatus             integer not null default 0,
    dtrequest           timestamp not null default now()
);

-- Banks: master list, the gateway's banks per product (sbankid as in PG_ALLOWEDBANKS),
-- and which master bank serves which product
create table master_banks (
    smasterbankid   text primary key,
    sbankname       text not null
);

create table pg_banks (
    sbankid         text not null,
    sproductid      text not null,
    smasterbankid   text not null references master_banks,
    primary key (sbankid, sproductid)
);

create table product_bank_map (
    sproductid      text not null,
    smasterbankid   text not null references master_banks,
    primary key (sproductid, smasterbankid)
);

-- A client's bank accounts; nproductcode 0 = every product
create table user_bank_accounts (
    sclientid           text not null,
    sgroupid            text not null,
    smasterbankid       text not null references master_banks,
    saccountno          text not null,
    scustomerid         text not null default '',
    nproductcode        integer not null default 0,
    bwithdrawallowed    boolean not null default true,
    bdefault            boolean not null default false,
    primary key (sclientid, sgroupid, smasterbankid, saccountno, nproductcode)
);

-- MsgManager.GetMsgCodeValue
create table message_codes (
    smsgcode        text primary key,
    smsgvalue       text not null
);

-- GenericMethods.GetDisclaimerDetails: row[0][1] is the text
create table disclaimers (
    sname           text primary key,
    sdisclaimer     text not null
);
