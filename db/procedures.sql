-- Stored procedures of the NetNet fund allocation page (PostgreSQL functions, same names).
-- Loaded into both databases (netnet and netnet_om).
-- Amounts arrive and are stored in paise; balances are returned in rupees.

-- ---------------------------------------------------------------- products (PG)

create or replace function stp_PGAllConfiguredProducts(p_odin integer default 0)
returns table("sProductId" integer, "sProductName" text, "dtCutOffTime" text)
language plpgsql as $$
begin
    return query
    select p.nproductid, p.sproductname, p.dtcutofftime
      from product_master p
     where p.sstatus = 'A' and (p_odin = 1 or not p.bodin)
     order by p.nsequenceid, p.nproductid;
end $$;

create or replace function stp_GetFundWithdrawConfig(p_odin integer default 0)
returns table("sProductId" integer, "sProductName" text, "dtCutOffTime" text)
language plpgsql as $$
begin
    return query
    select p.nproductid, p.sproductname, p.dtcutofftime
      from product_master p
      join fund_alloc_config c on c.nfromproductid = p.nproductid
     where c.susertype = case when p_odin = 1 then 'odin_user' else 'non_odinuser' end
       and c.bwithdrawal and p.sstatus = 'A'
     order by p.nsequenceid, p.nproductid;
end $$;

create or replace function stp_GetMappedPeriodicity(p_productid integer, p_managerversion text default '')
returns table("nPGPeriodicityId" bigint)
language plpgsql as $$
begin
    return query
    select m.npgperiodicityid
      from product_periodicity_map m
     where m.nproductid = p_productid and m.smanagerversion = p_managerversion
     order by m.npgperiodicityid;
end $$;

-- ---------------------------------------------------------------- products (PGW)

create or replace function stp_FundAllocConfigGetAllowedProductsAllocation(p_usertype text)
returns table("nFromProductId" integer)
language plpgsql as $$
begin
    return query
    select c.nfromproductid from fund_alloc_config c
     where c.susertype = p_usertype and c.ballocation
     order by c.nfromproductid;
end $$;

create or replace function stp_FundAllocConfigGetAllowedProductsWithdrawal(p_usertype text)
returns table("nFromProductId" integer)
language plpgsql as $$
begin
    return query
    select c.nfromproductid from fund_alloc_config c
     where c.susertype = p_usertype and c.bwithdrawal
     order by c.nfromproductid;
end $$;

create or replace function stp_GetFromProductMaster(p_status text default 'A')
returns table("nFromProductId" integer, "sProductName" text)
language plpgsql as $$
begin
    return query
    select p.nproductid, p.sproductname
      from product_master p
     where p.sstatus = p_status
       and exists (select 1 from move_to_product_map m
                    where m.nfromproductid = p.nproductid and m.sstatus = p_status)
     order by p.nsequenceid, p.nproductid;
end $$;

create or replace function stp_GetMoveToProductMaster(p_fromproductid integer, p_status text default 'A')
returns table("nToProductId" integer, "sProductName" text)
language plpgsql as $$
begin
    return query
    select p.nproductid, p.sproductname
      from move_to_product_map m
      join product_master p on p.nproductid = m.ntoproductid
     where m.nfromproductid = p_fromproductid and m.sstatus = p_status and p.sstatus = p_status
     order by p.nsequenceid, p.nproductid;
end $$;

create or replace function stp_PGGetWithdrawProductMaster(p_status text default 'A')
returns table("nFromProductId" integer, "sProductName" text, "nSequenceId" integer)
language plpgsql as $$
begin
    return query
    select p.nproductid, p.sproductname, p.nsequenceid
      from product_master p
     where p.sstatus = p_status
       and exists (select 1 from fund_alloc_config c
                    where c.nfromproductid = p.nproductid and c.bwithdrawal)
     order by p.nsequenceid, p.nproductid;
end $$;

-- ---------------------------------------------------------------- balances

-- The ODIN manager's funds per periodicity (rupees): limit - utilized,
-- no more than the back office balance when one is given (>= 0).
create or replace function stp_RMSBasedFundsViewForAll(p_clientid text, p_groupid text,
    p_sqlservice integer default 0, p_periodicity bigint default -1, p_backofficebalance numeric default -1)
returns table("nPeriodicity" bigint, "nAvailableBalance" numeric)
language plpgsql as $$
begin
    return query
    select l.nperiodicity,
           round(case when p_backofficebalance >= 0
                      then least((l.nlimit - l.nutilized) / 100, p_backofficebalance)
                      else (l.nlimit - l.nutilized) / 100 end, 2)
      from client_limits l
     where l.sclientid = p_clientid and l.sgroupid = p_groupid
       and (p_periodicity <= 0 or l.nperiodicity = p_periodicity)
     order by l.nperiodicity;
end $$;

-- Funds view of a client (rupees), over all periodicities or one (nPeriodicity <= 0 = all).
create or replace function stp_GenerateClientFundsView(sclientid text, sgroupid text,
    nsqlservice integer default 0, nperiodicity bigint default -1)
returns table("nSrNo" integer, "sDescription" text, "nTrading" numeric, "nIPO" numeric, "nMF" numeric, "nTotal" numeric)
language plpgsql as $$
declare
    v_limit numeric; v_used numeric; v_ipo numeric; v_mf numeric;
begin
    select coalesce(sum(l.nlimit), 0) / 100, coalesce(sum(l.nutilized), 0) / 100
      into v_limit, v_used
      from client_limits l
     where l.sclientid = stp_GenerateClientFundsView.sclientid
       and l.sgroupid = stp_GenerateClientFundsView.sgroupid
       and (stp_GenerateClientFundsView.nperiodicity <= 0
            or l.nperiodicity = stp_GenerateClientFundsView.nperiodicity);
    select coalesce(sum(b.nbalance) filter (where b.nproductid = 7), 0) / 100,
           coalesce(sum(b.nbalance) filter (where b.nproductid = 8), 0) / 100
      into v_ipo, v_mf
      from product_balances b
     where b.sclientid = stp_GenerateClientFundsView.sclientid
       and b.sgroupid = stp_GenerateClientFundsView.sgroupid;
    return query values
        (1, 'Limit'::text, round(v_limit, 2), round(v_ipo, 2), round(v_mf, 2), round(v_limit + v_ipo + v_mf, 2)),
        (2, 'Utilized', round(v_used, 2), 0.00, 0.00, round(v_used, 2)),
        (3, 'For Trading', round(v_limit - v_used, 2), round(v_ipo, 2), round(v_mf, 2), round(v_limit - v_used + v_ipo + v_mf, 2)),
        (4, 'For Transfer to MF/IPO/Withdrawal', round(v_limit - v_used, 2), 0.00, 0.00, round(v_limit - v_used, 2));
end $$;

-- Balance of the MF (8) / IPO (7) product kept by the gateway (rupees); nPeriodicity is the product id.
create or replace function stp_PGGetAvailableProductBalanceForMFIPO(p_clientid text, p_groupid text, p_productid integer)
returns table("nPeriodicity" bigint, "nBalance" numeric)
language plpgsql as $$
begin
    return query
    select b.nproductid::bigint, round(b.nbalance / 100, 2)
      from product_balances b
     where b.sclientid = p_clientid and b.sgroupid = p_groupid and b.nproductid = p_productid;
end $$;

-- Sets the balance (paise) of a product.
create or replace function stp_PGUpdateTradingBalance(p_productid integer, p_clientid text, p_amount numeric, p_groupid text)
returns void
language plpgsql as $$
begin
    insert into product_balances (sclientid, sgroupid, nproductid, nbalance)
    values (p_clientid, p_groupid, p_productid, p_amount)
    on conflict (sclientid, sgroupid, nproductid) do update set nbalance = excluded.nbalance;
end $$;

-- Moves the amount (paise) from one product's balance to the other's; moving to the same
-- product adds the (signed) amount to it (a withdrawal passes a negative amount).
create or replace function stp_PGMoveFunds(p_fromproductid integer, p_toproductid integer, p_clientid text,
    p_amount numeric, p_referenceno text, p_type text, p_userid text, p_groupid text)
returns void
language plpgsql as $$
begin
    insert into product_balances (sclientid, sgroupid, nproductid)
    select p_clientid, p_groupid, p from unnest(array[p_fromproductid, p_toproductid]) p
    on conflict do nothing;
    if p_fromproductid <> p_toproductid then
        update product_balances set nbalance = nbalance - p_amount
         where sclientid = p_clientid and sgroupid = p_groupid and nproductid = p_fromproductid;
    end if;
    update product_balances set nbalance = nbalance + p_amount
     where sclientid = p_clientid and sgroupid = p_groupid and nproductid = p_toproductid;
    insert into fund_moves (nfromproductid, ntoproductid, sclientid, namount, sreferenceno, stype, suserid, sgroupid)
    values (p_fromproductid, p_toproductid, p_clientid, p_amount, p_referenceno, p_type, p_userid, p_groupid);
end $$;

-- ---------------------------------------------------------------- requests

create or replace function stp_GetUniqueID(p_length integer default 12)
returns text
language plpgsql as $$
begin
    return lpad(nextval('ref_no_seq')::text, p_length, '0');
end $$;

create or replace function stp_PGInsertFundWithdrawalRequest(p_fromproductid integer, p_toproductid integer,
    p_clientid text, p_amount numeric, p_referenceno text, p_userid text, p_groupid text,
    p_remarks1 text default '', p_remarks2 text default '', p_sendtoodin integer default 1,
    p_loginthroughodin integer default 0, p_backoffice integer default 0, p_managerversion text default '',
    p_bankid text default '', p_accountno text default '')
returns void
language plpgsql as $$
begin
    insert into fund_withdrawal_requests (nfromproductid, ntoproductid, sclientid, namount, sreferenceno,
        suserid, sgroupid, sremarks1, sremarks2, bsendtoodin, bloginthroughodin, bbackoffice,
        smanagerversion, sbankid, saccountno, sstatus)
    values (p_fromproductid, p_toproductid, p_clientid, p_amount, p_referenceno,
        p_userid, p_groupid, p_remarks1, p_remarks2, p_sendtoodin <> 0, p_loginthroughodin <> 0, p_backoffice <> 0,
        p_managerversion, p_bankid, p_accountno, 'P');
    -- a move between a product the gateway keeps (IPO 7, MF 8) and one of the manager's: the manager books its
    -- side (TRANSFER), the gateway's side is booked here (moves within the gateway: stp_PGMoveFunds)
    if (p_fromproductid in (7, 8)) <> (p_toproductid in (7, 8)) then
        insert into product_balances (sclientid, sgroupid, nproductid, nbalance)
        values (p_clientid, p_groupid, case when p_toproductid in (7, 8) then p_toproductid else p_fromproductid end,
                case when p_toproductid in (7, 8) then p_amount else -p_amount end)
        on conflict (sclientid, sgroupid, nproductid) do update set nbalance = product_balances.nbalance + excluded.nbalance;
    end if;
end $$;

create or replace function stp_PGInsertFundAllocationRequest(p_productid integer, p_clientid text, p_amount numeric,
    p_referenceno text, p_type text, p_userid text, p_groupid text, p_periodicity bigint, p_status integer default 0)
returns void
language plpgsql as $$
begin
    insert into fund_allocation_requests (nproductid, sclientid, namount, sreferenceno, stype,
        suserid, sgroupid, nperiodicity, nstatus)
    values (p_productid, p_clientid, p_amount, p_referenceno, p_type,
        p_userid, p_groupid, p_periodicity, p_status);
end $$;

-- First leg of a periodicity move (the debit); the manager sets nstatus = 1 when it accepts it.
create or replace function stp_PGInsertFromPeriodicityWDRequest(p_periodicity bigint, p_periodicityname text,
    p_clientid text, p_amount numeric, p_referenceno text, p_userid text, p_groupid text)
returns void
language plpgsql as $$
begin
    insert into periodicity_requests (sleg, nperiodicity, speriodicityname, sclientid, namount,
        sreferenceno, suserid, sgroupid, nstatus)
    values ('F', p_periodicity, p_periodicityname, p_clientid, p_amount,
        p_referenceno, p_userid, p_groupid, 0);
end $$;

-- Second leg (the credit) of the move with the first leg's reference: same amount.
create or replace function stp_PGInsertToPeriodicityWDRequest(p_periodicity bigint, p_periodicityname text,
    p_clientid text, p_referenceno text, p_userid text, p_groupid text)
returns void
language plpgsql as $$
begin
    insert into periodicity_requests (sleg, nperiodicity, speriodicityname, sclientid, namount,
        sreferenceno, suserid, sgroupid, nstatus)
    select 'T', p_periodicity, p_periodicityname, p_clientid, coalesce(max(f.namount), 0),
        p_referenceno, p_userid, p_groupid, 0
      from periodicity_requests f
     where f.sreferenceno = p_referenceno and f.sleg = 'F';
end $$;

-- Status of the first leg: 1 when the manager accepted it.
create or replace function stp_PGGetPeriodicityTxnId(p_referenceno text)
returns integer
language plpgsql as $$
begin
    return (select f.nstatus from periodicity_requests f
             where f.sreferenceno = p_referenceno and f.sleg = 'F'
             order by f.nrequestid limit 1);
end $$;

-- ---------------------------------------------------------------- dealer / manager

create or replace function stp_GetDealerCodeDetails(p_clientid text, p_groupid text)
returns table("sDealerCode" text, "sGroupCode" text)
language plpgsql as $$
begin
    return query
    select u.sdealercode, u.sgroupcode from users u
     where u.sclientid = p_clientid and u.sgroupid = p_groupid;
end $$;

create or replace function stp_GetManagerDealerID(p_managerip text)
returns text
language plpgsql as $$
begin
    return (select m.sdealerid from managers m where m.smanagerip = p_managerip
             order by m.nmanagerid limit 1);
end $$;

-- ---------------------------------------------------------------- banks

-- Tables[0]: the gateway's banks per product, Tables[1]: product-bank map, Tables[2]: master banks.
create or replace function stp_PGGetBankListMappedToProduct()
returns setof refcursor
language plpgsql as $$
declare
    c0 refcursor; c1 refcursor; c2 refcursor;
begin
    open c0 for select b.sbankid as "sBankId", b.sproductid as "sProductId", b.smasterbankid as "sMasterBankId"
                  from pg_banks b order by b.sproductid, b.sbankid;
    return next c0;
    open c1 for select m.sproductid as "sProductId", m.smasterbankid as "sMasterBankId", k.sbankname as "sBankName"
                  from product_bank_map m join master_banks k on k.smasterbankid = m.smasterbankid
                 order by m.sproductid, k.sbankname;
    return next c1;
    open c2 for select k.smasterbankid as "sMasterBankId", k.sbankname as "sBankName"
                  from master_banks k order by k.sbankname;
    return next c2;
end $$;

-- The banks a client may use, as a list for an IN (...) filter: 'HDFC','ICICI'
create or replace function stp_WAGetUserBankTemplate(p_clientid text, p_groupid text)
returns table("sBankList" text)
language plpgsql as $$
begin
    return query
    select string_agg(distinct quote_literal(a.smasterbankid), ',')
      from user_bank_accounts a
     where a.sclientid = p_clientid and a.sgroupid = p_groupid;
end $$;

create or replace function stp_GetDefaultBankDetails(p_clientid text, p_groupid text, p_productid integer default 0)
returns table("sBankId" text, "sAccountNo" text, "sCustomerId" text)
language plpgsql as $$
begin
    return query
    select a.smasterbankid, a.saccountno, a.scustomerid
      from user_bank_accounts a
     where a.sclientid = p_clientid and a.sgroupid = p_groupid and a.bdefault
       and a.nproductcode in (p_productid, 0)
     order by a.nproductcode desc
     limit 1;
end $$;

-- A client's banks for a product ('' bank / account = any).
create or replace function stp_WAGetUserBankDetails(p_clientid text, p_groupid text,
    p_bankid text default '', p_accountno text default '', p_productid integer default 0)
returns table("sBankId" text, "sAccountNo" text, "bWithdrawAllowed" boolean)
language plpgsql as $$
begin
    return query
    select a.smasterbankid, a.saccountno, a.bwithdrawallowed
      from user_bank_accounts a
     where a.sclientid = p_clientid and a.sgroupid = p_groupid
       and (p_bankid = '' or a.smasterbankid = p_bankid)
       and (p_accountno = '' or a.saccountno = p_accountno)
       and a.nproductcode in (p_productid, 0)
     order by a.smasterbankid, a.saccountno;
end $$;

-- A client's accounts at one bank.
create or replace function stp_GetUserBankDetailsForPG(p_clientid text, p_bankid text, p_groupid text)
returns table("sAccountNo" text, "sCustomerId" text, "nProductCode" integer, "bWithdrawAllowed" boolean)
language plpgsql as $$
begin
    return query
    select a.saccountno, a.scustomerid, a.nproductcode, a.bwithdrawallowed
      from user_bank_accounts a
     where a.sclientid = p_clientid and a.sgroupid = p_groupid and a.smasterbankid = p_bankid
     order by a.saccountno, a.nproductcode;
end $$;
