-- Functions (and the few tables) that the FT types of web/FT read and write themselves.
-- Loaded after schema.sql into both databases (netnet and netnet_om).  Amounts in paise.

-- ---------------------------------------------------------------- tables

-- An inactive user may open the page but not send requests (BasePage.IsInactiveUser)
alter table users add column if not exists binactive boolean not null default false;

-- The periodicity that combines all exchanges, per manager version (CommonMethods.GetAllExchangeCombinedPeriodicity)
create table if not exists combined_periodicities (
    smanagerversion text primary key,
    nperiodicity    bigint not null
);

-- Messages to the client (Message.SendFundWithdraw)
create table if not exists client_messages (
    nmessageid      serial primary key,
    sclientid       text not null,
    sgroupid        text not null,
    smessagetype    text not null,
    sreferenceno    text not null,
    smessage        text not null,
    dtmessage       timestamp not null default now()
);

-- ---------------------------------------------------------------- user (WA)

create or replace function stp_WAGetUserDetails(p_clientid text, p_groupid text)
returns table("bOdinUser" boolean, "bLoginThroughOdin" boolean, "sManagerVersion" text, "bInactive" boolean)
language plpgsql as $$
begin
    return query
    select u.bodinuser, u.bloginthroughodin, u.smanagerversion, u.binactive
      from users u
     where u.sclientid = p_clientid and u.sgroupid = p_groupid;
end $$;

create or replace function stp_WAGetUserProducts(p_clientid text, p_groupid text)
returns table("nProductId" text, "sProductName" text)
language plpgsql as $$
begin
    return query
    select p.sproductid, p.sproductname
      from user_products p
     where p.sclientid = p_clientid and p.sgroupid = p_groupid
     order by p.sproductid;
end $$;

-- The session id the sign-in stored (CommonMethods.GetSessionId)
create or replace function stp_GetSessionId(p_clientid text, p_groupid text)
returns text
language plpgsql as $$
begin
    return (select u.ssessionid from users u where u.sclientid = p_clientid and u.sgroupid = p_groupid);
end $$;

-- ---------------------------------------------------------------- texts (PG)

create or replace function stp_GetMsgCodeValue(p_msgcode text)
returns text
language plpgsql as $$
begin
    return (select m.smsgvalue from message_codes m where m.smsgcode = p_msgcode);
end $$;

create or replace function stp_GetDisclaimerDetails(p_name text)
returns table("sDisclaimerName" text, "sDisclaimerText" text)
language plpgsql as $$
begin
    return query
    select d.sname, d.sdisclaimer from disclaimers d where d.sname = p_name;
end $$;

create or replace function stp_GetProductName(p_productid text)
returns text
language plpgsql as $$
begin
    return (select p.sproductname from product_master p where p.nproductid::text = p_productid);
end $$;

create or replace function stp_PGInsertClientMessage(p_clientid text, p_groupid text, p_type text,
    p_referenceno text, p_message text)
returns void
language plpgsql as $$
begin
    insert into client_messages (sclientid, sgroupid, smessagetype, sreferenceno, smessage)
    values (p_clientid, p_groupid, p_type, p_referenceno, p_message);
end $$;

-- ---------------------------------------------------------------- periodicities (OM, PG)

create or replace function stp_GetClientPeriodicities(p_clientid text, p_groupid text)
returns table("PeriodicityName" text, "nPeriodicity" bigint)
language plpgsql as $$
begin
    return query
    select m.speriodicityname, m.nperiodicity
      from client_limits l join periodicity_master m on m.nperiodicity = l.nperiodicity
     where l.sclientid = p_clientid and l.sgroupid = p_groupid
     order by m.nperiodicity;
end $$;

create or replace function stp_GetSegmentForMarginReport(p_clientid text, p_groupid text)
returns table("nPeriodicity" bigint, "nMarketSegmentId" integer)
language plpgsql as $$
begin
    return query
    select m.nperiodicity, m.nmarketsegmentid
      from client_limits l join periodicity_master m on m.nperiodicity = l.nperiodicity
     where l.sclientid = p_clientid and l.sgroupid = p_groupid
     order by m.nperiodicity;
end $$;

-- 0 when the manager version has none
create or replace function stp_GetAllExchangeCombinedPeriodicity(p_clientid text, p_managerversion text)
returns bigint
language plpgsql as $$
begin
    return coalesce((select c.nperiodicity from combined_periodicities c where c.smanagerversion = p_managerversion), 0);
end $$;

-- ---------------------------------------------------------------- withdrawals (PGW, OM)

create or replace function stp_PGUpdateFundWithdrawalStatus(p_userid text, p_referenceno text, p_status text,
    p_reason integer default 0)
returns void
language plpgsql as $$
begin
    update fund_withdrawal_requests set sstatus = p_status
     where suserid = p_userid and sreferenceno = p_referenceno;
end $$;

-- The products a withdrawal's shortfall is taken from, in order ('Y' = an ODIN user's)
create or replace function stp_PGGetPrioritySettings(p_clientid text, p_sendfromodin text, p_groupid text)
returns table("nProductCode" integer)
language plpgsql as $$
begin
    return query
    select p.nproductid
      from product_master p join fund_alloc_config c on c.nfromproductid = p.nproductid
     where c.susertype = case when p_sendfromodin = 'Y' then 'odin_user' else 'non_odinuser' end
       and c.bwithdrawal and p.sstatus = 'A'
     order by p.nsequenceid, p.nproductid;
end $$;

-- A product's balance (paise): the gateway's for 7 and 8, else the least available limit
-- over the periodicities mapped to the product for the client's manager version
create or replace function stp_PGGetProductBalance(p_clientid text, p_productid integer, p_groupid text)
returns numeric
language plpgsql as $$
begin
    if p_productid in (7, 8) then
        return coalesce((select b.nbalance from product_balances b
                          where b.sclientid = p_clientid and b.sgroupid = p_groupid and b.nproductid = p_productid), 0);
    end if;
    return coalesce((select min(l.nlimit - l.nutilized)
                       from client_limits l
                       join users u on u.sclientid = l.sclientid and u.sgroupid = l.sgroupid
                       join product_periodicity_map m on m.npgperiodicityid = l.nperiodicity
                                                     and m.smanagerversion = u.smanagerversion
                      where l.sclientid = p_clientid and l.sgroupid = p_groupid and m.nproductid = p_productid), 0);
end $$;

-- Status of an allocation request: 1 accepted, 2 refused
create or replace function stp_PGGetFundAllocationStatus(p_referenceno text)
returns integer
language plpgsql as $$
begin
    return (select r.nstatus from fund_allocation_requests r
             where r.sreferenceno = p_referenceno order by r.nrequestid desc limit 1);
end $$;

-- The terminal's sign-in (stubs/signin): the client's group, dealer and manager, and the session id it hands on.
create or replace function stp_WAGetSignInDetails(p_clientid text)
returns table("sGroupId" text, "sDealerCode" text, "sGroupCode" text, "sManagerIP" text)
language plpgsql as $$
begin
    return query
    select u.sgroupid, u.sdealercode, u.sgroupcode, m.smanagerip
      from users u left join managers m on m.nmanagerid = u.nmanagerid
     where u.sclientid = p_clientid
     order by u.sgroupid;
end $$;

create or replace function stp_WAUpdateSessionId(p_clientid text, p_groupid text, p_sessionid text)
returns void
language plpgsql as $$
begin
    update users set ssessionid = p_sessionid where sclientid = p_clientid and sgroupid = p_groupid;
end $$;
